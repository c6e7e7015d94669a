/*
 * Request payload naming a goldmine by GoldmineName; Validate builds a check chain with a
 * null-or-empty string check on that name and returns Perform's result.
 */
namespace PELVAVIO.Shared.vLatest.DTO.Worldmap
{
    using global::System.Collections.Generic;   
    using global::ProtoBuf;

    [ProtoContract]
    public class CollectGoldmineRequestDTO : PELVAVIO.Shared.DTO.TNTBaseRequest
    {
        [ProtoMember(1)]
        public string GoldmineName { get; set; }


        public override bool Validate()
        {
            return m_MissingArgumentCheckFactory.Create()
                .CheckStringForNullOrEmpty(GoldmineName)
                .Perform();
        }
    }
}
