// Stands in for the social SDK (Facebook.Unity): the logged-in user's token, of which there is none.
namespace Facebook.Unity
{
    public class AccessToken
    {
        private AccessToken()
        {
        }

        /// <summary>The Facebook id of the user the token belongs to.</summary>
        public string UserId { get; private set; }

        /// <summary>Always null: nobody is logged in.</summary>
        public static AccessToken CurrentAccessToken
        {
            get { return null; }
        }

        /// <summary>The token text the SDK hands to servers.</summary>
        public string TokenString { get; private set; }
    }
}
