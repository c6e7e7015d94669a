using System;

/// <summary>
/// Short static entry to the client's logger: every line goes to DIContainer.Logger, tagged with
/// the type or name it is given.
/// </summary>
public static class DebugLog
{
    public static void Log(object msg)
    {
        DIContainer.Logger.Log(msg);
    }

    public static void Log(Type tag, object msg)
    {
        DIContainer.Logger.Log(tag, ToText(msg));
    }

    public static void Log(string tag, object msg)
    {
        DIContainer.Logger.Log(tag, ToText(msg));
    }

    public static void Debug(object msg)
    {
        DIContainer.Logger.Debug(msg);
    }

    public static void Debug(Type tag, object msg)
    {
        DIContainer.Logger.Debug(TagText(tag) + ToText(msg));
    }

    public static void Debug(string tag, object msg)
    {
        DIContainer.Logger.Debug(tag + ": " + ToText(msg));
    }

    public static void Warn(object msg)
    {
        DIContainer.Logger.Warn(msg);
    }

    public static void Warn(Type tag, object msg)
    {
        DIContainer.Logger.Warn(tag, ToText(msg));
    }

    public static void Warn(string tag, object msg)
    {
        DIContainer.Logger.Warn(tag, ToText(msg));
    }

    public static void Error(object msg)
    {
        DIContainer.Logger.Error(msg);
    }

    public static void Error(Type tag, object msg)
    {
        DIContainer.Logger.Error(tag, ToText(msg));
    }

    public static void Error(string tag, object msg)
    {
        DIContainer.Logger.Error(tag, ToText(msg));
    }

    /// <summary>
    /// As Error(tag, msg); the object the message is about is named after it.
    /// </summary>
    public static void Error(Type tag, object msg, UnityEngine.Object context)
    {
        DIContainer.Logger.Error(tag, ToText(msg) + (context != null ? " (" + context.name + ")" : string.Empty));
    }

    private static string TagText(Type tag)
    {
        return tag == null ? string.Empty : tag.Name + ": ";
    }

    private static string ToText(object msg)
    {
        return msg == null ? "null" : msg.ToString();
    }
}
