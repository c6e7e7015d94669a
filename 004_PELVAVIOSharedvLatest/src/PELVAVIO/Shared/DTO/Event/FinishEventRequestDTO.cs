namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
    using global::Shared.Locale;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Exceptions;
    using global::Shared.League;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::Chimera.Shared.Exceptions;
    using Chimera.Library.Components.DotNet;
    using Chimera.ServerComponents.Comm;
    using Chimera.Shared.Meta;
    using Chimera.Shared.Serializer;
    using Chimera.Shared.Enumerations;
    using Chimera.Server.Logging.File;
    using Chimera.Library.Serialization.Xml;
    using Chimera.Library.Components.AgsXMPP.Util;
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using Chimera.Shared.Exceptions;
    using global::Shared.Configuration;
    using Chimera.Library.Components.Argument;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using PELVAVIO.Shared.DTO.Clan;
    using PELVAVIO.Shared.vLatest.DTO.Market;
    using PELVAVIO.Shared.vLatest.DTO.Market.Achievements;
    using PELVAVIO.Shared.DTO.Market.Achievements.TimedReward;
    using PELVAVIO.Shared.DTO;
    using Chimera.Shared.Security;
    using Chimera.Library.Security;
    using PELVAVIO.Shared.vLatest.Generic.Security;

    /// <summary>
    /// Finishes the event named by its balancing data.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class FinishEventRequestDTO : TNTBaseRequest
    {
        #region Interface for ProtoBuffer

        /// <summary>
        /// Required; null or empty fails Validate.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string EventSetupBalancingData { get; set; }

        #endregion Interface for ProtoBuffer

        #region Separated

                /// <summary>
                /// Rejects the request before sending when the balancing data is missing or empty.
                /// </summary>
                override public bool Validate()
        {          
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(EventSetupBalancingData)
                                                                                  .Perform();
        }

        #endregion Separated
    }
}
