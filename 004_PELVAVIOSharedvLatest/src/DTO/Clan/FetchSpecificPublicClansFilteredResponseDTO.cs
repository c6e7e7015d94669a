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

    /// <summary>
    /// Response carrying the filtered public clan list; the payload travels as protobuf field 1, so
    /// that tag must stay fixed for older clients to keep decoding it.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class FetchSpecificPublicClansFilteredResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Protobuf identifies this member by tag 1, not by its name, so renaming is harmless but
        /// renumbering breaks the wire format.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public FetchSpecificPublicClansSharedDataObject FetchSpecificPublicClansSharedData { get; set; }
        /// <summary>
        /// Exposes the typed payload through the base response's untyped accessor; returns null
        /// when the server left field 1 unset.
        /// </summary>
        override public object SharedDataObject { get { return FetchSpecificPublicClansSharedData;} }
    }
}
