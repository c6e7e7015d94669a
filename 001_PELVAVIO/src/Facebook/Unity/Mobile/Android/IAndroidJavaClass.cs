/*
 * Wraps static calls on an Android Java class: a typed overload that takes no arguments and a void
 * overload that takes arguments.
 */
namespace Facebook.Unity.Mobile.Android
{
    internal interface IAndroidJavaClass
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
