/*
 * Request carrying an integer UID and a UseHardCurrency flag, and since Validate always returns
 * true, neither field is checked.
 */
using PELVAVIO.Shared.DTO;
using ProtoBuf;

namespace PELVAVIO.Shared.DTO.Event
{
    [ProtoContract]
    public class FinishAdventureRequestDTO : TNTBaseRequest
    {
        [ProtoMember(1)]
        public int UID { get; set; }
        
        [ProtoMember(2)]
        public bool UseHardCurrency { get; set; }
        
        public override bool Validate()
        {
            return true;
        }
    }
}
