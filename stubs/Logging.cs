// Stand-in for the outside logging library: a logger that writes level, type name and message as
// one line to standard error.
using System;

namespace ProjectBase.Tools.Logging.Wrapper
{
    public interface ILogger
    {
        void LogInfo(string message);
        void LogError(string message);
        void LogFatal(string message);
    }
}

namespace ProjectBase.Logging.LoggerHelper
{
    using ProjectBase.Tools.Logging.Wrapper;

    public static class LoggerFactory
    {
        public static ILogger GetLogger(Type type)
        {
            return new ConsoleLogger(type.Name);
        }

        private class ConsoleLogger : ILogger
        {
            private readonly string _name;

            public ConsoleLogger(string name)
            {
                _name = name;
            }

            public void LogInfo(string message)
            {
                Write("INFO", message);
            }

            public void LogError(string message)
            {
                Write("ERROR", message);
            }

            public void LogFatal(string message)
            {
                Write("FATAL", message);
            }

            private void Write(string level, string message)
            {
                Console.Error.WriteLine(level + " " + _name + ": " + message);
            }
        }
    }
}
