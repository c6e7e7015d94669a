// Stands in for the sign-in SDK (Rcs): the SDK's application hooks (server choice, internal logger, per-frame update, shutdown).
using System;

namespace Rcs
{
    /// <summary>
    /// Nothing is contacted: ServerProduction only names the environment. Callbacks of this SDK
    /// run at once inside the call that causes them, so Update has nothing to deliver.
    /// </summary>
    public static class Application
    {
        public static readonly string ServerProduction = "local://production";

        private static bool s_internalLoggerEnabled = true;

        public static void DisableInternalLogger()
        {
            s_internalLoggerEnabled = false;
        }

        public static void Update()
        {
        }

        /// <summary>Shuts the SDK down; RCSSDK.Initialize must run again before a new Session.</summary>
        public static void Destroy()
        {
            RCSSDK.Reset();
        }

        internal static void InternalLog(string message)
        {
            if (s_internalLoggerEnabled)
            {
                Console.WriteLine("[Rcs] " + message);
            }
        }
    }
}
