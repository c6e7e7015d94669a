// Stands in for the maker's library (Chimera): the release build's logger, writing to the engine's console.
using System;
using Chimera.Library.Components.Interfaces;
using UnityEngine;

namespace Chimera.Library.Components.Services
{
    /// <summary>
    /// Debug output is dropped (IsDebugEnabled is false); Log and Info go to Debug.Log, Warn to
    /// Debug.LogWarning, Error and Fatal to Debug.LogError. A tag is written in front as "[tag] ".
    /// </summary>
    public class UnityLoggerReleaseImpl : Chimera.Library.Components.Interfaces.ILogger
    {
        public bool IsDebugEnabled
        {
            get { return false; }
        }

        public void Debug(object message)
        {
        }

        public void Debug(object message, Exception exception)
        {
        }

        public void DebugFormat(string format, params object[] args)
        {
        }

        public void ForceLog(Type tag, string msg)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(object msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public void Log(Type tag, string msg)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(string tag, string msg)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(string tag, string msg, string hexColor)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(Type tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(string tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.Log(Tagged(tag, msg));
        }

        public void Log(Type tag, string message, params object[] args)
        {
            UnityEngine.Debug.Log(Tagged(tag, Format(message, args)));
        }

        public void Info(object message)
        {
            UnityEngine.Debug.Log(message);
        }

        public void Info(object message, Exception exception)
        {
            UnityEngine.Debug.Log(message + Environment.NewLine + exception);
        }

        public void InfoFormat(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format(format, args));
        }

        public void ForceWarn(Type tag, string msg)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, msg));
        }

        public void Warn(object msg)
        {
            UnityEngine.Debug.LogWarning(msg);
        }

        public void Warn(object message, Exception exception)
        {
            UnityEngine.Debug.LogWarning(message + Environment.NewLine + exception);
        }

        public void Warn(Type tag, string msg)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, msg));
        }

        public void Warn(string tag, string msg)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, msg));
        }

        public void Warn(Type tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, msg));
        }

        public void Warn(string tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, msg));
        }

        public void Warn(Type tag, string message, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Tagged(tag, Format(message, args)));
        }

        public void WarnFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(format, args));
        }

        public void Error(object msg)
        {
            UnityEngine.Debug.LogError(msg);
        }

        public void Error(object message, Exception exception)
        {
            UnityEngine.Debug.LogError(message + Environment.NewLine + exception);
        }

        public void Error(Type tag, string msg)
        {
            UnityEngine.Debug.LogError(Tagged(tag, msg));
        }

        public void Error(string tag, string msg)
        {
            UnityEngine.Debug.LogError(Tagged(tag, msg));
        }

        public void Error(Type tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.LogError(Tagged(tag, msg));
        }

        public void Error(string tag, string msg, LogPlatform platform)
        {
            UnityEngine.Debug.LogError(Tagged(tag, msg));
        }

        public void Error(Type tag, string message, params object[] args)
        {
            UnityEngine.Debug.LogError(Tagged(tag, Format(message, args)));
        }

        public void ErrorFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        public void Fatal(object message)
        {
            UnityEngine.Debug.LogError(message);
        }

        public void Fatal(object message, Exception exception)
        {
            UnityEngine.Debug.LogError(message + Environment.NewLine + exception);
        }

        public void FatalFormat(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        private static string Tagged(Type tag, string msg)
        {
            return Tagged(tag != null ? tag.Name : null, msg);
        }

        private static string Tagged(string tag, string msg)
        {
            return string.IsNullOrEmpty(tag) ? msg : "[" + tag + "] " + msg;
        }

        /// <summary>A message whose placeholders do not match its arguments is written as it is.</summary>
        private static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return format;
            }
            try
            {
                return string.Format(format, args);
            }
            catch (FormatException)
            {
                return format + " " + string.Join(", ", args);
            }
        }
    }
}
