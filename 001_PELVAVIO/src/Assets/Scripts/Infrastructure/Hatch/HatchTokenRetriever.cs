/*
 * Keeps an access token current by asking the Rcs Session for a new one and passing it to
 * listeners. A caller runs Update each tick. Once more than the interval has passed since the last
 * attempt, a request goes out, and the result comes back through OnSuccess or OnFailure. These
 * store the token, raise AccessTokenUpdated and report to an optional completion callback.
 * SetState decides whether requests may be sent, and ForceSetLoginToken puts in a token directly.
 */
using System;
using Rcs;
using Chimera.Library.Components.Interfaces;

namespace Assets.Scripts.Infrastructure.Hatch
{
    public class HatchTokenRetriever
    {
        public event Action<string> AccessTokenUpdated;

        public string AccessToken { get; private set; }

        private readonly Session m_sessionService;
        private readonly TimeSpan m_interval;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first Update call already exceeds any interval and
        /// requests a token.
        /// </summary>
        private DateTime m_lastTokenTime;
        private readonly ILogger m_logger;
        private HatchTokenRetriverState m_state;

        public HatchTokenRetriever(Session sessionService, TimeSpan interval, ILogger logger)
        {
            m_sessionService = sessionService;
            m_interval = interval;
            m_lastTokenTime = DateTime.MinValue;
            m_logger = logger;
        }

        /// <summary>
        /// Stores a token obtained elsewhere and restarts the timer, so Update waits a full
        /// interval before asking the session again.
        /// </summary>
        public void ForceSetLoginToken(string accessToken)
        {
            
            m_lastTokenTime = DateTime.Now;
            AccessToken = accessToken;
            if (AccessTokenUpdated != null)
            {
                AccessTokenUpdated(AccessToken);
            }
        }
        public void ForcedUpdate(Action<HatchTokenFetchError> onFinished)
        {
            // The timer restarts before the state check, so Update does not retry a blocked
            // request until another interval has passed.
            m_lastTokenTime = DateTime.Now;

            // Requests are sent only while the state is Default, which the caller controls through
            // SetState. This class never changes its own state.
            if(m_state == HatchTokenRetriverState.Default)
            {
                m_logger.Error(GetType(), "HatchTokenRetriever.ForcedUpdate");
                m_sessionService.UpdateAccessToken(
                    accessToken => OnSuccess(accessToken, onFinished),
                    code => OnFailure(code, onFinished));
            }
            else
            {
                m_logger.Error($"Blocking Update HatchToken becasue we are in state {m_state}");
            }
        }

        public void SetState(HatchTokenRetriverState newState)
        {
            m_state = newState;
        }

        public void Update()
        {
            // With an interval of 30 minutes and the last attempt 31 minutes ago, this sends a
            // request and resets the time; at 29 minutes it does nothing.
            if (DateTime.Now - m_lastTokenTime > m_interval)
            {
                UpdateAccessTokenNow();
            }
        }

        public void UpdateAccessTokenNow()
        {
            ForcedUpdate(null);

        }

        private void OnFailure(Session.ErrorCode errorCode, Action<HatchTokenFetchError> onFinished)
        {
            m_logger.Error(GetType(), "Update Hatch AccessToken error: {0}", errorCode);

            if (onFinished != null)
            {
                // The cast maps the session error code to the fetch error by its underlying
                // numeric value.
                onFinished((HatchTokenFetchError)errorCode);
            }
        }

        private void OnSuccess(AccessToken accessToken, Action<HatchTokenFetchError> onFinished)
        {
            string str = accessToken.GetToken();

            m_logger.InfoFormat("{0}.OnSuccess: Got new access token", GetType());

            AccessToken = str;

            // The token has already been stored and will still be published even when expired;
            // only this log entry marks that case.
            if (accessToken.IsExpired())
            {
                m_logger.Error(GetType(), "Update Hatch AccessToken success, but the token is expired!");
            }

            // Listeners get the new token before onFinished reports success.
            if (AccessTokenUpdated != null)
            {
                AccessTokenUpdated(AccessToken);
            }

            if (onFinished != null)
            {
                onFinished(HatchTokenFetchError.None);
            }
        }
    }
}
