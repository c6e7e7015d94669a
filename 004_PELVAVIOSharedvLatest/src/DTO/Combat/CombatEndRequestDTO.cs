namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using global::Shared;
    using global::Shared.League;
    using global::Shared.Locale;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Economy;
    using global::Shared.Debug;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Player;
    using global::Shared.Quest;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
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
    using global::Shared.Logging;
    using Chimera.Shared.DTO;
    using PELVAVIO.Shared.vLatest.DTO.Quest;
    using Chimera.Library.Components.Argument;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using PELVAVIO.Shared.DTO;

    /// <summary>
    /// Ends a combat by sending back the start data the server handed out at wave setup.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class CombatEndRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Same type as WaveSetupResponseDTO.CombatStartSharedData, so the client can return the
        /// object it received unchanged.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public CombatStartSharedDataObject CombatStartData { get; set; }

        /// <summary>
        /// Only checks that the start data is present; its contents are not inspected here.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckObjectForNull(CombatStartData)
                                                                                 .Perform();
        }
    }
}
