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
    using global::Shared.Configuration;
    using Chimera.Library.Components.Argument;
    using Chimera.Shared.Security;
    using Chimera.Shared.Json;
    using Chimera.Library.Security;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.vLatest.Generic.Security;

    /// <summary>
    /// Spawn request with no fields; what gets spawned is up to the server.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class SpawnEventItemsRequestDTO : TNTBaseRequest
    {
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
