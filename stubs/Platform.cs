// Stand-in for the host platform framework (Dradevio.Platform.*) that loads plug-ins: the types the
// plug-in uses, and StandInPlatform, which loads plug-ins, hands out their instances and writes
// their log lines. Only what the plug-in, the other stand-ins and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;

namespace Dradevio.Platform.Frameworks.Creators
{
    /// <summary>SUCCESS is Success; FAULT and Failed are Failure.</summary>
    public enum Result
    {
        Success = 0,
        SUCCESS = Success,
        Failure = 1,
        Failed = Failure,
        FAULT = Failure,
        InvalidArgument = 2,
        InvalidArgumentsError = 3,
        NullReferenceError = 4,
    }

    public enum LogLevel
    {
        Warn,
        Error,
    }

    public interface ILoggerAccessor
    {
        IStandardLog GetStandardLog(IPlugin plugin);
    }

    public interface IPlatformAccessor
    {
        InstanceInfo[] RequestInstanceInfoList(Type instanceType);
        object RequestInstance(InstanceInfo instanceInfo);
    }

    public interface IExtenderCreator
    {
        int GetInstanceCreatorCount();
        InstanceInfo GetInstanceCreatorInfo(int creatorIndex);
        object GetInstance(InstanceInfo instanceInfo);
    }

    /// <summary>
    /// The platform's part: keeps the loaded plug-ins, answers instance requests from their
    /// creators and gives them logs that write lines to a TextWriter (standard error by default).
    /// </summary>
    public class StandInPlatform : IPlatformAccessor, ILoggerAccessor
    {
        private readonly List<IExtenderCreator> _creators = new List<IExtenderCreator>();
        private readonly Dictionary<InstanceInfo, IExtenderCreator> _owners = new Dictionary<InstanceInfo, IExtenderCreator>();
        private readonly TextWriter _logWriter;

        public StandInPlatform(TextWriter logWriter = null)
        {
            _logWriter = logWriter ?? Console.Error;
        }

        public void LoadPlugin(ExtenderBase plugin)
        {
            plugin.platform = this;
            plugin.LoggerAccessor = this;
            plugin.Logs = new StandInLog(_logWriter, plugin.GetType().Name);
            _creators.Add(plugin);
        }

        public InstanceInfo[] RequestInstanceInfoList(Type instanceType)
        {
            var infos = new List<InstanceInfo>();
            foreach (IExtenderCreator creator in _creators)
            {
                for (int i = 0; i < creator.GetInstanceCreatorCount(); i++)
                {
                    InstanceInfo info = creator.GetInstanceCreatorInfo(i);
                    if (info.InstanceType == instanceType)
                    {
                        _owners[info] = creator;
                        infos.Add(info);
                    }
                }
            }
            return infos.ToArray();
        }

        public object RequestInstance(InstanceInfo instanceInfo)
        {
            IExtenderCreator owner;
            return _owners.TryGetValue(instanceInfo, out owner) ? owner.GetInstance(instanceInfo) : null;
        }

        public IStandardLog GetStandardLog(IPlugin plugin)
        {
            return new StandInLog(_logWriter, plugin == null ? "" : plugin.GetType().Name);
        }
    }

    /// <summary>Writes each log call as one line: time, level, source and text.</summary>
    internal class StandInLog : IStandardLog, ILog
    {
        private readonly TextWriter _writer;
        private readonly string _source;

        public StandInLog(TextWriter writer, string source)
        {
            _writer = writer;
            _source = source;
        }

        public void Log(LogLevel level, int id, string category, string functionName, string message)
        {
            Write(level, string.Format("{0} {1} {2} {3}", id, category, functionName, message));
        }

        public void Error(object message)
        {
            Write(LogLevel.Error, message);
        }

        public void Warn(object message)
        {
            Write(LogLevel.Warn, message);
        }

        public void WarnFormat(string format, params object[] args)
        {
            Write(LogLevel.Warn, string.Format(format, args));
        }

        private void Write(LogLevel level, object message)
        {
            lock (_writer)
            {
                _writer.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}", DateTime.Now, level, _source, message);
            }
        }
    }
}

namespace Dradevio.Platform.Frameworks.Interfaces
{
    using Dradevio.Platform.Frameworks.Creators;

    public interface ILog
    {
        void Error(object message);
        void Warn(object message);
        void WarnFormat(string format, params object[] args);
    }

    public interface IStandardLog
    {
        void Log(LogLevel level, int id, string category, string functionName, string message);
    }

    public interface IPlugin
    {
    }

    public interface IQuery
    {
        T QueryInterface<T>();
    }
}

namespace Dradevio.Platform.Frameworks.Infos
{
    public class InstanceInfo
    {
        public InstanceInfo(string name, Type instanceType, int index, object tag)
        {
            InstanceType = instanceType;
        }

        public Type InstanceType { get; private set; }
    }
}

namespace Dradevio.Platform.Frameworks.Exceptions
{
    public class PlatformException : Exception
    {
        public PlatformException(string message)
            : base(message)
        {
        }

        public PlatformException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}

namespace Dradevio.Platform.CommonResources.PluginBases
{
    using Dradevio.Platform.Frameworks.Creators;

    public abstract class PluginBase
    {
        internal StandInLog Logs;

        public IStandardLog GetStandardLog()
        {
            return Logs;
        }

        public ILog GetPlatformLog()
        {
            return Logs;
        }
    }

    /// <summary>A plug-in that creates instances; the platform sets platform and LoggerAccessor on load.</summary>
    public abstract class ExtenderBase : PluginBase, IExtenderCreator
    {
        protected internal IPlatformAccessor platform;

        public ILoggerAccessor LoggerAccessor { get; internal set; }

        public abstract IPlugin GetPlugin();
        public abstract int GetInstanceCreatorCount();
        public abstract InstanceInfo GetInstanceCreatorInfo(int creatorIndex);
        public abstract object GetInstance(InstanceInfo instanceInfo);
    }
}
