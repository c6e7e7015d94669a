namespace PELVAVIO.Shared.vLatest.DTO.Clan
{
    using global::Shared;
    using global::Shared.Locale;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Exceptions;
    using global::Shared.League;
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
    using PELVAVIO.Shared.DTO.Clan;
    using PELVAVIO.Shared.vLatest.DTO.User;
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Library.Components.Argument;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.DTO.FeatureToggle;
    using PELVAVIO.Shared.DTO.Town;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan;

    /// <summary>
    /// Leave request with no fields; the server works out which clan from the sender.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class LeaveCurrentClanRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Always valid, since there is nothing to check.
        /// </summary>
        override public bool Validate()
        {  
            return true;
        }
    }
}
