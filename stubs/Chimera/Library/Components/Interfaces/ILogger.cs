// Stands in for the maker's library (Chimera): the logger interface, with the members client, server rules and shared code call.
using System;

namespace Chimera.Library.Components.Interfaces
{
    /// <summary>
    /// Where a log line is meant to show up.
    /// </summary>
    public enum LogPlatform
    {
    }

    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        void Debug(object message);
        void Debug(object message, Exception exception);
        void DebugFormat(string format, params object[] args);

        void ForceLog(Type tag, string msg);
        void Log(object msg);
        void Log(Type tag, string msg);
        void Log(string tag, string msg);
        void Log(string tag, string msg, string hexColor);
        void Log(Type tag, string msg, LogPlatform platform);
        void Log(string tag, string msg, LogPlatform platform);
        void Log(Type tag, string message, params object[] args);

        void Info(object message);
        void Info(object message, Exception exception);
        void InfoFormat(string format, params object[] args);

        void ForceWarn(Type tag, string msg);
        void Warn(object msg);
        void Warn(object message, Exception exception);
        void Warn(Type tag, string msg);
        void Warn(string tag, string msg);
        void Warn(Type tag, string msg, LogPlatform platform);
        void Warn(string tag, string msg, LogPlatform platform);
        void Warn(Type tag, string message, params object[] args);
        void WarnFormat(string format, params object[] args);

        void Error(object msg);
        void Error(object message, Exception exception);
        void Error(Type tag, string msg);
        void Error(string tag, string msg);
        void Error(Type tag, string msg, LogPlatform platform);
        void Error(string tag, string msg, LogPlatform platform);
        void Error(Type tag, string message, params object[] args);
        void ErrorFormat(string format, params object[] args);

        void Fatal(object message);
        void Fatal(object message, Exception exception);
        void FatalFormat(string format, params object[] args);
    }
}
