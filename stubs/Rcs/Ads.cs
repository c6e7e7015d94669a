// Stands in for the ads SDK (Rcs): an ad network with no fill.
using System;
using System.Collections.Generic;

namespace Rcs
{
    /// <summary>
    /// No placement ever gets an ad: each placement added after StartSession is reported Failed
    /// to the state handler, GetState answers Failed, Show answers false, and no reward or
    /// content handler is ever called.
    /// </summary>
    public class Ads : IDisposable
    {
        public enum State
        {
            Failed,
            Ready,
            Shown,
            Hidden
        }

        public enum RewardResult
        {
            RewardConfirmed,
            RewardFailed,
            Discarded
        }

        public enum EventType
        {
            Impression
        }

        private readonly Session m_session;
        private readonly HashSet<string> m_placements = new HashSet<string>();
        private bool m_sessionStarted;
        private Action<string, State> m_stateChangedHandler;
        private Action<string, int, int> m_sizeChangedHandler;
        private Func<string, string, bool> m_actionInvokedHandler;
        private Action<string, RewardResult, string> m_rewardResultHandler;
        private Action<string, int> m_newContentHandler;

        public Ads(Session session)
        {
            m_session = session;
        }

        public void StartSession()
        {
            m_sessionStarted = true;
        }

        public void SetStateChangedHandler(Action<string, State> handler)
        {
            m_stateChangedHandler = handler;
        }

        public void SetSizeChangedHandler(Action<string, int, int> handler)
        {
            m_sizeChangedHandler = handler;
        }

        public void SetActionInvokedHandler(Func<string, string, bool> handler)
        {
            m_actionInvokedHandler = handler;
        }

        public void SetRewardResultHandler(Action<string, RewardResult, string> handler)
        {
            m_rewardResultHandler = handler;
        }

        public void SetNewContentHandler(Action<string, int> handler)
        {
            m_newContentHandler = handler;
        }

        public void AddPlacement(string placement)
        {
            Register(placement);
        }

        /// <summary>The renderable handler would get the ad's content; with no fill it is never called.</summary>
        public void AddPlacement(string placement, Func<string, string, List<byte>, bool> renderableReadyHandler)
        {
            Register(placement);
        }

        public void AddPlacementNormalized(string placement, float upperLeftX, float upperLeftY, float width, float height)
        {
            Register(placement);
        }

        public State GetState(string placement)
        {
            return State.Failed;
        }

        public bool Show(string placement)
        {
            return false;
        }

        public void Hide(string placement)
        {
        }

        public void HandleClick(string placement)
        {
        }

        public void TrackEvent(string placement, EventType eventType)
        {
        }

        public void Dispose()
        {
            m_placements.Clear();
            m_sessionStarted = false;
        }

        private void Register(string placement)
        {
            if (!m_sessionStarted || m_session == null || !m_placements.Add(placement))
            {
                return;
            }
            if (m_stateChangedHandler != null)
            {
                m_stateChangedHandler(placement, State.Failed);
            }
        }
    }
}
