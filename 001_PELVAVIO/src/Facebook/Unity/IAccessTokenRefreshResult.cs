namespace Facebook.Unity
{
    /// <summary>
    /// Interface for IAccessTokenRefreshResult.
    /// </summary>
    public interface IAccessTokenRefreshResult : IResult
    {
        /// <summary>
        /// Gets the access token resulting from an SDK call.
        /// </summary>
        /// <value>The access token.</value>
        AccessToken AccessToken { get; }
    }
}
