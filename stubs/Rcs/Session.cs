// Stands in for the sign-in SDK (Rcs): the identity session, which signs in one local player and gives it tokens.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Rcs
{
    /// <summary>
    /// The session signs in the local player when it is created. Where the host names the device's
    /// data folder (DeviceDirectory), the player is the install's own: made with a new id at the
    /// first sign-in, which is kept in that folder (file "rcs_account") and signed in again on each
    /// later start, so two data folders are two players. Without one, the player's id follows from
    /// the ids the client passes (company and product given to RCSSDK.Initialize, ClientId and
    /// DistributionChannel), so the same client gets the same player on every start. Each
    /// UpdateAccessToken issues a fresh token that stays valid for an hour; it fails with
    /// ErrorInvalidParameters while ClientId or ClientSecret is missing and with ErrorNotAvailable
    /// once the session is disposed. Callbacks run before the call returns.
    /// </summary>
    public class Session : IDisposable
    {
        /// <summary>Same members, in the same order, as the client's token fetch errors.</summary>
        public enum ErrorCode
        {
            ErrorInvalidParameters,
            ErrorPlayerNotFound,
            ErrorPlayerDeleted,
            ErrorNotAvailable,
            ErrorNetworkFailure,
            ErrorSessionAlreadyInitialized,
            ErrorOtherReason
        }

        private static readonly TimeSpan TokenLifetime = TimeSpan.FromHours(1);

        /// <summary>The device's data folder where the signed-in account is kept, or null.</summary>
        public static string DeviceDirectory { get; set; }

        private readonly IdentitySessionParameters m_parameters;
        private readonly Player m_player;
        private readonly string m_refreshToken;
        private bool m_disposed;

        public Session(IdentitySessionParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }
            if (!RCSSDK.IsInitialized)
            {
                throw new InvalidOperationException("RCSSDK.Initialize must be called before a Session is created");
            }
            m_parameters = parameters;
            m_player = new Player(LocalPlayerId(parameters));
            m_refreshToken = NewToken("refresh");
            Application.InternalLog("Signed in local player " + m_player.AccountId);
        }

        public IdentitySessionParameters GetParams()
        {
            return m_parameters;
        }

        public Player GetCurrentPlayer()
        {
            return m_disposed ? null : m_player;
        }

        public string GetRefreshToken()
        {
            return m_refreshToken;
        }

        public void UpdateAccessToken(Action<AccessToken> onSuccess, Action<ErrorCode> onError)
        {
            if (m_disposed)
            {
                onError(ErrorCode.ErrorNotAvailable);
                return;
            }
            if (string.IsNullOrEmpty(m_parameters.ClientId) || string.IsNullOrEmpty(m_parameters.ClientSecret))
            {
                onError(ErrorCode.ErrorInvalidParameters);
                return;
            }
            onSuccess(new AccessToken(NewToken("access"), DateTime.UtcNow + TokenLifetime));
        }

        public void Dispose()
        {
            m_disposed = true;
        }

        private string NewToken(string kind)
        {
            byte[] random = new byte[16];
            RandomNumberGenerator.Fill(random);
            return kind + "." + m_player.AccountId + "." + Convert.ToHexString(random).ToLowerInvariant();
        }

        private static string LocalPlayerId(IdentitySessionParameters parameters)
        {
            if (DeviceDirectory != null)
            {
                string account = System.IO.Path.Combine(DeviceDirectory, "rcs_account");
                if (!System.IO.File.Exists(account))
                {
                    System.IO.File.WriteAllText(account, Guid.NewGuid().ToString("N"));
                }
                return System.IO.File.ReadAllText(account).Trim();
            }
            string ids = RCSSDK.CompanyId + "|" + RCSSDK.ProductId + "|" + parameters.ClientId + "|" + parameters.DistributionChannel;
            byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes(ids));
            byte[] guidBytes = new byte[16];
            Array.Copy(hash, guidBytes, 16);
            return new Guid(guidBytes).ToString("N");
        }
    }
}
