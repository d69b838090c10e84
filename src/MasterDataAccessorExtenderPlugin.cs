/*
 * Plugin entry point that the host queries for this extender's metadata and instances. It
 * advertises a single creator for IMasterDataAccessorExtender. When GetInstance is asked for that
 * type, it first copies its platform accessor, logger accessor and itself into the static Platform
 * and Plugin holders, then returns the MasterDataAccessorExtender singleton. Code that reads those
 * statics therefore depends on that call having run first.
 */
using System;
using System.Diagnostics;
using Dradevio.Consoles.Extenders.Interfaces;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    #region MasterDataAccessorExtenderPlugin クラス
    /// <summary>
    /// MasterDataAccessorExtender のプラグイン クラスです。
    /// </summary>
    public class MasterDataAccessorExtenderPlugin : ExtenderBase, IPlugin , IQuery
    {
		public override IPlugin GetPlugin()
		{
			return this;
		}
        /// <summary>
        /// DataAccessorExtender の作成者名を取得します。
        /// </summary>
        /// <returns>作成者名</returns>
        public string GetAutherName()
        {
            return "DradeVio";
        }
        /// <summary>
        /// DataAccessorExtender の解説を取得します。
        /// </summary>
        /// <returns>解説</returns>
        public string GetDescription()
        {
            return "MasterDataAccessorExtender";
        }
        /// <summary>
        /// DataAccessorExtender の公式名を取得します。
        /// </summary>
        /// <returns>公式名</returns>
        public string GetOfficialName()
        {
            return "MasterDataAccessorExtender";
        }
        public string GetVersion()
        {
            // Reads the file version resource of the assembly file that contains this class, so
            // the value follows the built file.
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return info.FileVersion;

        }
        public T QueryInterface<T>()
        {
            // Only IExtenderCreator is answered, by casting this instance through object. Any
            // other type yields default(T), which is null for interfaces.
            if (typeof(T).Equals(typeof(IExtenderCreator)))
            {
                T _obj = (T)(object)this;
                return _obj;
            }
            return default(T);
        }
        public override int GetInstanceCreatorCount()
        {
            return 1;
        }

        public override InstanceInfo GetInstanceCreatorInfo(int creatorIndex)
        {
            // creatorIndex is not read, so every index gets the same description, which matches
            // the count of 1 above.
            var result = new InstanceInfo(GetOfficialName(), typeof(IMasterDataAccessorExtender), 0, null);
            return result;
        }

        public override object GetInstance(InstanceInfo instanceInfo)
        {
            if (instanceInfo == null) return null;
            if (instanceInfo.InstanceType == typeof(IMasterDataAccessorExtender))
            {
                // These assignments must run before MasterDataAccessorExtender.GetInstance so that
                // Platform.Log, StandardLog, Logger and ThrowException have what they read. They
                // repeat on every matching request, and each repeat overwrites the shared statics.
                Platform.Instance = platform;

                //インスタンスへのPlugin登録
                Platform.PluginInstance = this;
                Plugin.Instance = this;
                Platform.Loginstance = LoggerAccessor;
                return MasterDataAccessorExtender.GetInstance();
            }

            return null;
        }
    }
    #endregion
}
