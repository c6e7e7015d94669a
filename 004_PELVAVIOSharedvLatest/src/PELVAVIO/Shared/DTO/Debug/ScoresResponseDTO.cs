namespace PELVAVIO.Shared.DTO.Debug
{
    using System.Collections.Generic;
    using global::Shared;
    using global::Shared.Logging;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Debug;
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
    using Chimera.Shared.Exceptions;
    using Chimera.Server.Logging.File;
    using global::Shared.Configuration;
    using PELVAVIO.Shared.vLatest.DTO;

    /// <summary>
    /// Holds preformatted score lines rather than a shared data object.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class ScoresResponseDTO : PELVAVIO.Shared.vLatest.DTO.TNTBaseResponse
    {
        #region Interface for Protobuffer

        /// <summary>
        /// Protobuf-net leaves this list null rather than empty when no entries arrive.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public List<string> ScoresFormatted { get; set; }

        #endregion Interface for Protobuffer

        #region Externals

        /// <summary>
        /// Always null; this response has no shared data payload.
        /// </summary>
        override public object SharedDataObject { get { return null; } }

        #endregion Externals
    }
}
