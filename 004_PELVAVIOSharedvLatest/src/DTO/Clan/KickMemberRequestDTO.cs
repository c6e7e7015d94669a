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

    /// <summary>
    /// Asks the server to remove one member from the sender's clan.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class KickMemberRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Identifier of the member to remove; it must be non-null and non-empty to pass Validate.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string MemberIdToKick { get; set; }

        /// <summary>
        /// Rejects the request before sending when no member id is set; an empty string counts as
        /// missing.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckStringForNullOrEmpty(MemberIdToKick)
                                                                                  .Perform();
            
        }
    }
}
