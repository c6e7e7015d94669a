// Stands in for the sign-in SDK (Rcs): the signed-in player and the social networks linked to it.
using System;
using System.Collections.Generic;

namespace Rcs
{
    /// <summary>
    /// Networks are kept by provider number while the program runs. Adding credentials without a
    /// token fails with ErrorInvalidParameters, adding a provider twice with ErrorDuplicateNetwork,
    /// removing one that is not linked with ErrorInvalidParameters. Callbacks run before the call
    /// returns.
    /// </summary>
    public class Player
    {
        public enum ErrorCode
        {
            ErrorInvalidParameters,
            ErrorConflict,
            ErrorDuplicateNetwork,
            ErrorNetworkFailure,
            ErrorOtherReason
        }

        private readonly Dictionary<int, NetworkCredentials> m_networks = new Dictionary<int, NetworkCredentials>();

        internal Player(string accountId)
        {
            AccountId = accountId;
        }

        internal string AccountId { get; private set; }

        /// <summary>The player's id in the sign-in service.</summary>
        public string GetPlayerId()
        {
            return AccountId;
        }

        /// <summary>The player's customer id; one customer per local player.</summary>
        public string GetCustomerId()
        {
            return "customer-" + AccountId;
        }

        /// <summary>The provider numbers of the linked networks, one per network.</summary>
        public List<int> GetNetworks()
        {
            return new List<int>(m_networks.Keys);
        }

        public void AddNetwork(NetworkCredentials credentials, Action onSuccess, Action<ErrorCode> onError)
        {
            if (credentials == null || string.IsNullOrEmpty(credentials.Token))
            {
                onError(ErrorCode.ErrorInvalidParameters);
                return;
            }
            if (m_networks.ContainsKey(credentials.Provider))
            {
                onError(ErrorCode.ErrorDuplicateNetwork);
                return;
            }
            m_networks.Add(credentials.Provider, credentials);
            onSuccess();
        }

        /// <summary>The provider is the client's own provider enum; its number picks the network.</summary>
        public void RemoveNetwork<TProvider>(TProvider provider, Action onSuccess, Action<ErrorCode> onError) where TProvider : struct, Enum
        {
            if (!m_networks.Remove(Convert.ToInt32(provider)))
            {
                onError(ErrorCode.ErrorInvalidParameters);
                return;
            }
            onSuccess();
        }
    }
}
