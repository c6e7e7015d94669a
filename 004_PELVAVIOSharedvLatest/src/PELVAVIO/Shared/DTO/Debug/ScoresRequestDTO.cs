namespace PELVAVIO.Shared.DTO.Debug
{
    using global::Shared;
    using global::Shared.Locale;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Debug;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using global::Chimera.Shared.Exceptions;
    using Chimera.Library.Components.DotNet;
    using Chimera.ServerComponents.Comm;
    using Chimera.Shared.Meta;
    using Chimera.Shared.Serializer;
    using Chimera.Shared.Enumerations;
    using Chimera.Server.Logging.File;
    using Chimera.Library.Serialization.Xml;
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using Chimera.Shared.Exceptions;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.vLatest.DTO;
    using Chimera.Server.Logging.File;
    using global::Shared.Configuration;

    /// <summary>
    /// Marked obsolete, so any use produces a compiler warning.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    [System.Obsolete("was used for the christmas build to calculate the scores of all participants")]
    public class ScoresRequestDTO : TNTBaseRequest
    {
        #region Interface for ProtoBuffer

        /// <summary>
        /// This property has no ProtoMember attribute, so protobuf-net does not put it on the wire.
        /// </summary>
        public string roviotoken { get; set; }

        #endregion Interface for ProtoBuffer

        #region Separated
                /// <summary>
                /// Always valid; there are no checks.
                /// </summary>
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated


    }
}
