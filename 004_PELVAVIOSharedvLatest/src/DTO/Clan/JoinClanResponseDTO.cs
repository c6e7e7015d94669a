namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using global::Shared;
    using global::Shared.Logging;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Player;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.DTO.Clan;
    using PELVAVIO.Shared.DTO.User;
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
    using PELVAVIO.Shared.DTO.Clan;
    using PELVAVIO.Shared.vLatest.DTO.User;
    using Chimera.Shared.DTO;
    using Chimera.Library.Components.Argument;
    using global::Shared.Enumerations;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Server.Logging.File;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    /// <summary>
    /// Result of a join attempt, wrapping the join payload under protobuf tag 1.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class JoinClanResponseDTO : TNTBaseResponse
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public JoinClanSharedDataObject JoinClanSharedData { get; set; }
        /// <summary>
        /// Gives base response handling access to the join payload without knowing its concrete
        /// type.
        /// </summary>
        override public object SharedDataObject { get { return JoinClanSharedData; } }
    }
}
