namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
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
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Market.Achievements;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Event;
    using PELVAVIO.Shared.vLatest.DTO;

    /// <summary>
    /// For the client to receive a list of available weekswitch tasks for a running event
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class FetchEventTasksFromRunningEventResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Tag 1; the same type is returned by CleanupEventTasksResponseDTO.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchEventTasksFromRunningEventSharedDataObject FetchEventTasksFromRunningEventSharedData { get; set; }
        override public object SharedDataObject { get { return FetchEventTasksFromRunningEventSharedData; } }
    }
}
