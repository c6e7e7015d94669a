/*
 * Holds the fields of an ILogicLayer implementation: readonly service dependencies and server and
 * client settings that can only be set at construction, plus mutable session values such as the
 * current state, access tokens, user identifiers and timing data.
 */
using System;

using Chimera.Library.Components.Interfaces;

using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

using UnityEngine;
namespace Assets.Scripts.Logic {
    internal partial class OnlineLogicLayer : ILogicLayer {
        private readonly IChWebServiceClient m_webServiceClient;
        private readonly ILogger m_logger;
        private readonly IInternetConnectionChecker m_internetConnChecker;
        private readonly String m_serverUrl;
        private readonly String m_serverApiVersion;
        private readonly String m_clientVersion;
        private BaseState m_state;
        private String m_chimeraAccessToken;
        private readonly RoundTripTimeAggregator m_roundTripTimeAggregator;
        private bool m_appJustResumed;
        private String m_cytavikId;
        private String m_cytavikAppEnv;
        private String m_facebookId;
        private float m_timeZoneOffset;
        private String m_abGroupName;
        /// <summary>
        /// Delegate that yields a token string each time it is invoked, rather than a single stored
        /// value.
        /// </summary>
        private Func<String> m_cytavikAccessTokenRetriever;
        private float m_lastStateChangeTime;
    }
}
