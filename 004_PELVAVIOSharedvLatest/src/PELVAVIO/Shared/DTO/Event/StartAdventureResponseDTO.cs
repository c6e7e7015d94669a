namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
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
    using Chimera.Shared.DTO;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
    using PELVAVIO.Shared.vLatest.DTO;
    using global::Shared.Enumerations;

    /// <summary>
    /// Adventure start result under protobuf tag 1.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class StartAdventureResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public StartAdventureSharedDataObject StartAdventureSharedData { get; set; }
        override public object SharedDataObject { get { return StartAdventureSharedData; } }
    }
}
