// Stands in for the social SDK (Facebook.Unity): the SDK's entry point, with nobody ever logged in.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// Nobody is ever logged in: a login is cancelled, and every Graph API call fails: its callback
    /// gets a result whose Error says so. The loader, once started, puts the SDK's component on the
    /// SDK's object.
    /// </summary>
    public static class FB
    {
        public const string NotLoggedInError = "Not logged in";

        private static IFacebook s_facebook;

        public static bool IsLoggedIn
        {
            get { return s_facebook != null && s_facebook.LoggedIn; }
        }

        /// <summary>
        /// method is the client's HttpMethod; callback takes the client's result interface, which
        /// gets a result carrying NotLoggedInError.
        /// </summary>
        public static void API(string query, Enum method, Delegate callback, WWWForm formData)
        {
            Answer(callback, NotLoggedInError, false);
        }

        /// <summary>
        /// callback takes the client's login result interface; nobody logs in, so it gets a result that
        /// is Cancelled and carries no Error, as the SDK answers a login the user cancels.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Delegate callback)
        {
            Answer(callback, null, true);
        }

        private static void Answer(Delegate callback, string error, bool cancelled)
        {
            if (callback == null)
            {
                return;
            }
            ParameterInfo[] parameters = callback.Method.GetParameters();
            object result = parameters.Length == 1 && parameters[0].ParameterType.IsInterface
                ? Result.Create(parameters[0].ParameterType, error, cancelled)
                : null;
            callback.DynamicInvoke(result);
        }

        public static class Android
        {
            /// <summary>No signing key is known here, so there is no key hash.</summary>
            public static string KeyHash
            {
                get { return string.Empty; }
            }
        }

        /// <summary>Started as a component: hands the SDK its implementation and removes itself.</summary>
        public abstract class CompiledFacebookLoader : MonoBehaviour
        {
            protected abstract FacebookGameObject FBGameObject { get; }

            public void Start()
            {
                s_facebook = FBGameObject.Facebook;
                Destroy(this);
            }
        }

        /// <summary>A result of the client's result interface type with its Error and Cancelled set and everything else empty.</summary>
        private class Result : DispatchProxy
        {
            private string m_error;
            private bool m_cancelled;

            public static object Create(Type resultInterface, string error, bool cancelled)
            {
                object proxy = DispatchProxy.Create(resultInterface, typeof(Result));
                ((Result)proxy).m_error = error;
                ((Result)proxy).m_cancelled = cancelled;
                return proxy;
            }

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name == "get_Error" || targetMethod.Name == "get_RawResult")
                {
                    return m_error;
                }
                if (targetMethod.Name == "get_Cancelled")
                {
                    return m_cancelled;
                }
                Type returnType = targetMethod.ReturnType;
                return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
            }
        }
    }
}
