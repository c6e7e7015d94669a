// Stands in for the sign-in SDK (Rcs): credentials of a social network, to be linked to the player.
namespace Rcs
{
    public class NetworkCredentials
    {
        internal NetworkCredentials(int provider, string token)
        {
            Provider = provider;
            Token = token;
        }

        public NetworkCredentials(NetworkCredentials credentials) : this(credentials.Provider, credentials.Token)
        {
        }

        /// <summary>The provider's number (Facebook is 0).</summary>
        internal int Provider { get; private set; }

        internal string Token { get; private set; }
    }

    public static class FacebookNetworkCredentialsBuilder
    {
        private const int FacebookProvider = 0;

        public static NetworkCredentials Create(string accessToken)
        {
            return new NetworkCredentials(FacebookProvider, accessToken);
        }
    }
}
