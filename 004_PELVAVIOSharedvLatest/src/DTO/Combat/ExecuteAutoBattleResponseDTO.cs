namespace PELVAVIO.Shared.vLatest.DTO.Combat
{
    using global::Shared;
    using global::Shared.Logging;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Meta;
    using global::Shared.Economy;
    using global::Shared.Debug;
    using global::Shared.Exceptions;
    using global::Shared.Meta;
    using global::Shared.Player;
    using global::Shared.Quest;
    using global::Shared.Serializer;
    using PELVAVIO.Shared.DTO.Clan;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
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
    using PELVAVIO.Shared.vLatest.DTO.User;
    using PELVAVIO.Shared.vLatest.DTO.Quest;
    using Chimera.Shared.DTO;
    using Chimera.Library.Components.Argument;
    using global::Shared.Enumerations;
    using Chimera.Library.Components.DotNet;
    using Chimera.Library.Security;
    using Chimera.Shared.Json;
    using Chimera.Server.Logging.File;

    /// <summary>
    /// The auto battle result reuses the combat end payload, so both paths can share result
    /// handling.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class ExecuteAutoBattleResponseDTO : TNTBaseResponse
    {
        /// <summary>
        /// Tag 4 rather than 1; keep it as is to stay wire compatible.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4)]
        public CombatEndSharedDataObject CombatEndSharedData { get; set; }
        /// <summary>
        /// Null when tag 4 is absent from the message.
        /// </summary>
        override public object SharedDataObject { get { return CombatEndSharedData; } }
    }
}
