// Stands in for the sign-in SDK (Rcs): an access token of the signed-in player.
using System;

namespace Rcs
{
    public class AccessToken
    {
        private readonly string m_token;
        private readonly DateTime m_expiresUtc;

        internal AccessToken(string token, DateTime expiresUtc)
        {
            m_token = token;
            m_expiresUtc = expiresUtc;
        }

        public string GetToken()
        {
            return m_token;
        }

        public bool IsExpired()
        {
            return DateTime.UtcNow >= m_expiresUtc;
        }
    }
}
