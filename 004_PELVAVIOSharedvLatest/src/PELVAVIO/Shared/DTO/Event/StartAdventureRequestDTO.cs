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
    using System.Collections.Generic;
    using global::Shared.Configuration;
    using Chimera.Library.Components.Argument;
    using Chimera.Shared.Security;
    using Chimera.Shared.Json;
    using Chimera.Library.Security;
    using PELVAVIO.Shared.DTO;
    using PELVAVIO.Shared.vLatest.Generic.Security;

    /// <summary>
    /// Starts an adventure at a hotspot with a chosen set of flockers.
    /// </summary>
    [ProtoBuf.ProtoContractAttribute]
    public class StartAdventureRequestDTO : TNTBaseRequest
    {
        /// <summary>
        /// Required; null fails Validate.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public ScoutTargetHotspotSharedDataObject Hotspot { get; set; }
        /// <summary>
        /// Has no default value, so it is null until set; null or empty fails Validate.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2)]
        public List<int> Flockers { get; set; }

        /// <summary>
        /// Requires a hotspot and at least one flocker.
        /// </summary>
        override public bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create().CheckObjectForNull(Hotspot)
                                                    .CheckListForNullOrEmpty(Flockers)
                                                    .Perform();
        }
    }

}
