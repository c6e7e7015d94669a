namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
    using global::Shared.League;
    using global::Shared.Locale;
    using global::Shared.Logging;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::Shared.Logging.File;
    using global::Chimera.Shared.Exceptions;
    using Chimera.Library.Components.DotNet;
    using Chimera.ServerComponents.Comm;
    using Chimera.Shared.Meta;
    using Chimera.Shared.Serializer;
    using Chimera.Shared.Enumerations;
    using Chimera.Server.Logging.File;
    using Chimera.Library.Serialization.Xml;
    using Chimera.Library.Components.AgsXMPP.Util;
    using global::Shared.Market;
    using Chimera.Shared.DTO;
    using Chimera.Library.Components.Argument;
    using global::Shared.Enumerations;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Server.Logging.File;
    using PELVAVIO.Shared.DTO.Market.Achievements.TimedReward;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
    using PELVAVIO.Shared.vLatest.DTO;

    /// <summary>
    /// Shares its payload type with FetchEventTasksFromRunningEventResponseDTO, so the client can
    /// apply the task list after cleanup in the same way.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class CleanupEventTasksResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Tag 1 holds the refreshed task list.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchEventTasksFromRunningEventSharedDataObject FetchEventTasksFromRunningEventSharedData { get; set; }
        override public object SharedDataObject { get { return FetchEventTasksFromRunningEventSharedData; } }
    }
}
