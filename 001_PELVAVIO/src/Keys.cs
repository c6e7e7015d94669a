using System;

/// <summary>
/// Secrets the client needs, read from settings at run time; none is written into the code.
/// </summary>
public static class Keys
{
    /// <summary>
    /// Environment variable that holds the request signing secret.
    /// </summary>
    public const string SecretSetting = "PELVAVIO_SIGNATURE_SECRET";

    /// <summary>
    /// The request signing secret (see SignatureService), or an empty string while the setting is
    /// not given.
    /// </summary>
    public static string Secret
    {
        get { return Environment.GetEnvironmentVariable(SecretSetting) ?? string.Empty; }
    }
}
