/*
 * Adventure start request sending the target hotspot object and the list of flocker ids under tags
 * 1 and 2.
 */
namespace PELVAVIO.Shared.DTO.Event
{
    using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
    using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
    using PELVAVIO.Shared.vLatest.Generic;
    using System.Collections.Generic;
    using PELVAVIO.Shared.DTO;

    [ProtoBuf.ProtoContractAttribute]
    public class StartAdventureRequestDTO : TNTBaseRequest
    {
        [ProtoBuf.ProtoMemberAttribute(1)]
        public ScoutTargetHotspotSharedDataObject Hotspot { get; set; }
        /// <summary>
        /// Unlike the combat requests, this list has no default, so a new instance holds null until
        /// assigned.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2)]
        public List<int> Flockers { get; set; }

        override public bool Validate()
        {
            // Both members go through the chain, the hotspot as an object null test and the
            // flockers as a list test.
            return m_MissingArgumentCheckFactory.Create().CheckObjectForNull(Hotspot)
                                                    .CheckListForNullOrEmpty(Flockers)
                                                    .Perform();
        }
    }

}
