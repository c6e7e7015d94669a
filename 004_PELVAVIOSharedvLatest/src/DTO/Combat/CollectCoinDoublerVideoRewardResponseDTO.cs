namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using global::Shared;
    using global::Shared.Logging;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Economy;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Player;
    using global::Shared.Quest;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.DTO.Clan;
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
    using PELVAVIO.Shared.vLatest.DTO.User;
    using PELVAVIO.Shared.vLatest.DTO.Quest;
    using Chimera.Shared.DTO;
    using Chimera.Library.Components.Argument;
    using global::Shared.Enumerations;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Server.Logging.File;

    /// <summary>
    /// Answered with the generic payload rather than a dedicated coin type.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class CollectCoinDoublerVideoRewardResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Tag 1 holds the generic payload.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public GenericSharedDataObject GenericSharedData { get; set; }
        override public object SharedDataObject { get { return GenericSharedData; } }
    }
}
