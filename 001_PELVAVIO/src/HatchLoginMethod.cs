/// <summary>
/// Tells why a connect happens: first connect, after a Facebook conflict, or after logout.
/// </summary>
public enum HatchLoginMethod
{
    FirstConnect,
    ConnectAfterFacebookConflict,
    ConnectAfterLogout
}
