namespace PELVAVIO.Shared.DTO.Event
{
    using global::Shared;
    using global::Shared.Locale;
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
    using Chimera.Library.Components.AgsXMPP.Util;
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using Chimera.Shared.Exceptions;
    using global::Shared.Configuration;
    using Chimera.Library.Components.Argument;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;
    using PELVAVIO.Shared.DTO;
    using Chimera.Shared.Security;
    using Chimera.Library.Security;
    using PELVAVIO.Shared.vLatest.Generic.Security;

    /// <summary>
    /// Field-less request; it has no response DTO here.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class UpdateClanEventTasksRequestDTO : TNTBaseRequest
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
