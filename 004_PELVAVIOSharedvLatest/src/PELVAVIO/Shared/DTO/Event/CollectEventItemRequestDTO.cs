namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Exceptions;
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
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.vLatest.Generic.Json;
    using global::Shared.Configuration;
    using Chimera.Library.Components.Argument;
    using Chimera.Shared.Security;
    using Chimera.Shared.Json;
    using Chimera.Library.Security;
    using PELVAVIO.Shared.DTO;
    using Chimera.Library.Components.DotNet;
    using PELVAVIO.Shared.vLatest.Generic.Security;

    /// <summary>
    /// Collects one event item of the given type.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class CollectEventItemRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// An enum field; protobuf-net sends it as its numeric value, so renumbering enum members
        /// changes its meaning on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public EventSpawnObjectType CollectableType { get; set; }

        #region Separated
                /// <summary>
                /// No check is made on CollectableType, so its default value passes.
                /// </summary>
                override public bool Validate()
        {
            return true;
        }
        #endregion Separated
    }
}
