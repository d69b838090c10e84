/*
 * Static holders shared by the whole extender: the platform accessor, the plugin base and the
 * logger accessor, with the plugin instance kept in Plugin.
 * MasterDataAccessorExtenderPlugin.GetInstance assigns all of them. The logging properties read
 * these holders on each access instead of caching a log. Log falls back to a no-op DummyLogger
 * when nothing is registered, but StandardLog and Logger dereference their holders directly and
 * need the setup call first. ThrowException logs through StandardLog at error level and then
 * throws MasterDataAccessorExtenderException.
 */
using System;

using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Consoles.DataAccessors.MasterDataAccessorExtender
{
    /// <summary>
    /// Because the class is static, its values are shared by every caller in the process and stay
    /// set between GetInstance calls.
    /// </summary>
    public static class Platform
    {
        /// <summary>
        /// Platform accessor; it stays null until the plugin's GetInstance assigns it.
        /// </summary>
        private static IPlatformAccessor _platform;
        /// <summary>
        /// プラットフォームに登録されているプラットフォームアクセサを取得します。
        /// </summary>
        public static IPlatformAccessor Instance
        {
            get
            {
                return _platform;
            }
            set
            {
                // Plain assignment with no null check, so assigning null clears the accessor for
                // every caller.
                _platform = value;
            }

        }
        /// <summary>
        /// MasterDataAccessorExtender が利用するログを取得します。
        /// </summary>
        public static Dradevio.Platform.Frameworks.Interfaces.IStandardLog StandardLog
        {
            get
            {
                // There is no null check here. If PluginInstance has not been set, this throws
                // NullReferenceException, and that also affects both ThrowException overloads.
                return _pluginbase.GetStandardLog();
            }
        }
        /// <summary>
        /// MasterDataAccessorExtender が利用するログを取得します。
        /// </summary>
        public static Dradevio.Platform.Frameworks.Interfaces.ILog Log
        {
            get
            {
                // Two fallbacks cover a missing plugin base and a plugin base that has no platform
                // log, so callers can use Log without checking anything.
                if (_pluginbase == null)
                {
                    // A new DummyLogger is created on each such access. All of its methods have
                    // empty bodies, so every message is discarded.
                    return new DummyLogger();
                }
                ILog log = _pluginbase.GetPlatformLog();
                if (log == null)
                {
                    return new DummyLogger();
                }
                // GetPlatformLog is called a second time here, and that second result is returned
                // rather than the value checked above.
                return _pluginbase.GetPlatformLog();
            }
        }

        // ILoggerAccessor を保持するためのフィールド
        private static Dradevio.Platform.Frameworks.Creators.ILoggerAccessor _logaccessor;

        /// <summary>
        /// ILoggerAccessor を取得するプロパティ
        /// </summary>
        internal static Dradevio.Platform.Frameworks.Creators.ILoggerAccessor Loginstance
        {
            get
            {
                return _logaccessor;
            }
            set
            {
                // Receives the plugin's LoggerAccessor in GetInstance; Logger reads it on every
                // access.
                _logaccessor = value;
            }
        }

        /// <summary>
        /// ロガーを取得する内部プロパティ
        /// </summary> 
        internal static IStandardLog Logger
        {
            get
            {
                // Requires both Loginstance and Plugin.Instance to be set. If Loginstance is null
                // this throws NullReferenceException, and GetStandardLog is called again on every
                // read.
                return Loginstance.GetStandardLog(Plugin.Instance);
            }
        }

        /// <summary>
        /// Plugin base behind StandardLog and Log. GetInstance stores the same object here and in
        /// Plugin.Instance.
        /// </summary>
        private static Dradevio.Platform.CommonResources.PluginBases.PluginBase _pluginbase;

        public static Dradevio.Platform.CommonResources.PluginBases.PluginBase PluginInstance
        {
            get
            {
                return _pluginbase;
            }
            set
            {
                // Setting this changes StandardLog and Log at once, because both read the field
                // each time.
                _pluginbase = value;
            }
        }
        /// <summary>
        /// Logs the message at error level, then throws MasterDataAccessorExtenderException
        /// carrying it; the method never returns normally.
        /// </summary>
        public static void ThrowException(string message)
        {
            // 例外メッセージをログ出力
            // GetCurrentMethod names this method, so the logged function name is always
            // "ThrowException", never the caller's name.
            string logFunctionName = string.Format("[{0}] [{1}]"
                    , System.Reflection.MethodBase.GetCurrentMethod().Name
                    , "Exception");

            // Logging runs before the throw. If StandardLog itself fails, that exception
            // propagates instead of the one built below.
            Platform.StandardLog.Log(LogLevel.Error, 1, "", logFunctionName, message);
            throw new MasterDataAccessorExtenderException(message);
        }
        /// <summary>
        /// Overload for wrapping a caught exception: the inner exception's text is logged together
        /// with the message, and the inner is kept on the thrown exception.
        /// </summary>
        public static void ThrowException(string message, Exception inner)
        {
            // 例外メッセージをログ出力
            string logString = message + inner;
            string logFunctionName = string.Format("[{0}] [{1}]"
                    , System.Reflection.MethodBase.GetCurrentMethod().Name
                    , "Exception");

            // logString joins message and inner.ToString() with no separator, so the inner's type,
            // message and stack trace follow directly after the text; a null inner adds nothing.
            // Example: message "Load failed" with an IOException logs "Load
            // failedSystem.IO.IOException: ...".
            Platform.StandardLog.Log(LogLevel.Error, 1, "", logFunctionName, logString);

            // inner is passed on so callers can reach the original exception through
            // InnerException.
            throw new MasterDataAccessorExtenderException(message, inner);
        }

        #region ダミー用のロガークラス
        /// <summary>
		/// ダミー用のロガークラス
        /// </summary>
        public class DummyLogger : ILog
        {
			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できるデバッグログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			/// <param name="exception">発生した例外データを指定します。</param>
			#region void Debug(object message, Exception exception)
			public void Debug(object message, Exception exception)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できるデバッグログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			#region void Debug(object message)
			public void Debug(object message)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できるデバッグログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="format">データの出力形式を指定します。书式说明符为:<br/>
			/// ~1(%の後に記述)以降に記述されている引数を表すことを表す(%記号の後の最初の空白までを変換文字列とみなし、<br/>
			/// その変換文字列中の[$]までを引数番号、その後の空白までを引数名とみなします。引数名はObjectListの引数名で利用されます。<br/>
			/// 例：%～1$age) %%(%)文字の出力 %nは改行の出力。<br/>
			/// ただし変換は行わない
			/// </param>
			/// <param name="args">出力形式に対応したデータを指定します。</param>
			#region void DebugFormat(string format, params object[] args)
			public void DebugFormat(string format, params object[] args)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる重度エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			/// <param name="exception">発生した例外データを指定します。</param>
			#region void Error(object message, Exception exception)
			public void Error(object message, Exception exception)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる重度エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			#region void Error(object message)
			public void Error(object message)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる重度エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="format">データの出力形式を指定します。书式说明符为:<br/>
			/// ~1(%の後に記述)以降に記述されている引数を表すことを表す(%記号の後の最初の空白までを変換文字列とみなし、<br/>
			/// その変換文字列中の[$]までを引数番号、その後の空白までを引数名とみなします。引数名はObjectListの引数名で利用されます。<br/>
			/// 例：%～1$age) %%(%)文字の出力 %nは改行の出力。<br/>
			/// ただし変換は行わない
			/// </param>
			/// <param name="args">出力形式に対応したデータを指定します。</param>
			#region void ErrorFormat(string format, params object[] args)
			public void ErrorFormat(string format, params object[] args)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる致命的エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			/// <param name="exception">発生した例外データを指定します。</param>
			#region void Fatal(object message, Exception exception)
			public void Fatal(object message, Exception exception)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる致命的エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			#region void Fatal(object message)
			public void Fatal(object message)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる致命的エラーログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="format">データの出力形式を指定します。书式说明符为:<br/>
			/// ~1(%の後に記述)以降に記述されている引数を表すことを表す(%記号の後の最初の空白までを変換文字列とみなし、<br/>
			/// その変換文字列中の[$]までを引数番号、その後の空白までを引数名とみなします。引数名はObjectListの引数名で利用されます。<br/>
			/// 例：%～1$age) %%(%)文字の出力 %nは改行の出力。<br/>
			/// ただし変換は行わない
			/// </param>
			/// <param name="args">出力形式に対応したデータを指定します。</param>
			#region void FatalFormat(string format, params object[] args)
			public void FatalFormat(string format, params object[] args)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる通知ログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			/// <param name="exception">発生した例外データを指定します。</param>
			#region void Info(object message, Exception exception)
			public void Info(object message, Exception exception)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる通知ログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			#region void Info(object message)
			public void Info(object message)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる通知ログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="format">データの出力形式を指定します。书式说明符为:<br/>
			/// ~1(%の後に記述)以降に記述されている引数を表すことを表す(%記号の後の最初の空白までを変換文字列とみなし、<br/>
			/// その変換文字列中の[$]までを引数番号、その後の空白までを引数名とみなします。引数名はObjectListの引数名で利用されます。<br/>
			/// 例：%～1$age) %%(%)文字の出力 %nは改行の出力。<br/>
			/// ただし変換は行わない
			/// </param>
			/// <param name="args">出力形式に対応したデータを指定します。</param>
			#region void InfoFormat(string format, params object[] args)
			public void InfoFormat(string format, params object[] args)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる警告ログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			/// <param name="exception">発生した例外データを指定します。</param>
			#region void Warn(object message, Exception exception)
			public void Warn(object message, Exception exception)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログで利用できる警告ログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="message">記録するデータを指定します。</param>
			#region void Warn(object message)
			public void Warn(object message)
			{}
			#endregion

			/// <summary>
			/// LogAdapterを除く全てのレベルのログ記録機能を非同期で提供します。
			/// </summary>
			/// <param name="format">データの出力形式を指定します。书式说明符为:<br/>
			/// ~1(%の後に記述)以降に記述されている引数を表すことを表す(%記号の後の最初の空白までを変換文字列とみなし、<br/>
			/// その変換文字列中の[$]までを引数番号、その後の空白までを引数名とみなします。引数名はObjectListの引数名で利用されます。<br/>
			/// 例：%～1$age) %%(%)文字の出力 %nは改行の出力。<br/>
			/// ただし変換は行わない
			/// </param>
			/// <param name="args">出力形式に対応したデータを指定します。</param>
			#region void WarnFormat(string format, params object[] args)
			public void WarnFormat(string format, params object[] args)
			{}
			#endregion
		}
		#endregion
    }
}
