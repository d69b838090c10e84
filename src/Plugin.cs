/*
 * Holds the IPlugin that MasterDataAccessorExtenderPlugin.GetInstance stores, so that
 * Platform.Logger can pass it to GetStandardLog. It stays null until that call.
 */
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// MasterDataAccessorExtender プラグインクラス
    /// </summary>
    internal static class Plugin
    {

        /// <summary>
        /// IPluginを保持するためのフィールド
        /// </summary>
        private static IPlugin _plugin;

        /// <summary>
        /// IPluginクラスを返します
        /// </summary>
        internal static IPlugin Instance
        {
            get
            {
                return _plugin;
            }
            set
            {
                _plugin = value;
            }
        }
    }
}
