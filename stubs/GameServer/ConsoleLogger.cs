// Stands in for the game server: its log, written to the console.
using System;
using Chimera.Library.Components.Interfaces;

namespace GameServer
{
    /// <summary>
    /// Warnings, errors and forced lines go to the console (errors to standard error); debug,
    /// info and plain log lines only when Verbose is set.
    /// </summary>
    public class ConsoleLogger : ILogger
    {
        public bool Verbose { get; set; }

        public bool IsDebugEnabled
        {
            get { return Verbose; }
        }

        public void Debug(object message) { Write("DEBUG", null, message, null, false); }
        public void Debug(object message, Exception exception) { Write("DEBUG", null, message, exception, false); }
        public void DebugFormat(string format, params object[] args) { Write("DEBUG", null, string.Format(format, args), null, false); }

        public void ForceLog(Type tag, string msg) { Write("LOG", tag, msg, null, true); }
        public void Log(object msg) { Write("LOG", null, msg, null, false); }
        public void Log(Type tag, string msg) { Write("LOG", tag, msg, null, false); }
        public void Log(string tag, string msg) { Write("LOG", tag, msg, null, false); }
        public void Log(string tag, string msg, string hexColor) { Write("LOG", tag, msg, null, false); }
        public void Log(Type tag, string msg, LogPlatform platform) { Write("LOG", tag, msg, null, false); }
        public void Log(string tag, string msg, LogPlatform platform) { Write("LOG", tag, msg, null, false); }
        public void Log(Type tag, string message, params object[] args) { Write("LOG", tag, Format(message, args), null, false); }

        public void Info(object message) { Write("INFO", null, message, null, false); }
        public void Info(object message, Exception exception) { Write("INFO", null, message, exception, false); }
        public void InfoFormat(string format, params object[] args) { Write("INFO", null, string.Format(format, args), null, false); }

        public void ForceWarn(Type tag, string msg) { Write("WARN", tag, msg, null, true); }
        public void Warn(object msg) { Write("WARN", null, msg, null, true); }
        public void Warn(object message, Exception exception) { Write("WARN", null, message, exception, true); }
        public void Warn(Type tag, string msg) { Write("WARN", tag, msg, null, true); }
        public void Warn(string tag, string msg) { Write("WARN", tag, msg, null, true); }
        public void Warn(Type tag, string msg, LogPlatform platform) { Write("WARN", tag, msg, null, true); }
        public void Warn(string tag, string msg, LogPlatform platform) { Write("WARN", tag, msg, null, true); }
        public void Warn(Type tag, string message, params object[] args) { Write("WARN", tag, Format(message, args), null, true); }
        public void WarnFormat(string format, params object[] args) { Write("WARN", null, string.Format(format, args), null, true); }

        public void Error(object msg) { Write("ERROR", null, msg, null, true); }
        public void Error(object message, Exception exception) { Write("ERROR", null, message, exception, true); }
        public void Error(Type tag, string msg) { Write("ERROR", tag, msg, null, true); }
        public void Error(string tag, string msg) { Write("ERROR", tag, msg, null, true); }
        public void Error(Type tag, string msg, LogPlatform platform) { Write("ERROR", tag, msg, null, true); }
        public void Error(string tag, string msg, LogPlatform platform) { Write("ERROR", tag, msg, null, true); }
        public void Error(Type tag, string message, params object[] args) { Write("ERROR", tag, Format(message, args), null, true); }
        public void ErrorFormat(string format, params object[] args) { Write("ERROR", null, string.Format(format, args), null, true); }

        public void Fatal(object message) { Write("FATAL", null, message, null, true); }
        public void Fatal(object message, Exception exception) { Write("FATAL", null, message, exception, true); }
        public void FatalFormat(string format, params object[] args) { Write("FATAL", null, string.Format(format, args), null, true); }

        private static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(message, args);
        }

        private void Write(string level, object tag, object message, Exception exception, bool always)
        {
            if (!always && !Verbose)
            {
                return;
            }
            string line = DateTime.UtcNow.ToString("HH:mm:ss") + " " + level + " " + (tag is Type ? ((Type)tag).Name : tag) + (tag != null ? ": " : "") + message
                          + (exception != null ? Environment.NewLine + exception : "");
            if (level == "ERROR" || level == "FATAL")
            {
                Console.Error.WriteLine(line);
            }
            else
            {
                Console.WriteLine(line);
            }
        }
    }
}
