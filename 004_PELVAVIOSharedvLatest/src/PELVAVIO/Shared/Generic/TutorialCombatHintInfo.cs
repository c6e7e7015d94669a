/*
 * Protobuf-net contract pairing a tutorial step balancing id with an int count, under tags 1 and
 * 2.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.Generic
{
    [ProtoContract]
    public class TutorialCombatHintInfo
    {
        [ProtoMember(1)]
        public string TutorialStepBalancingId { get; set; }

        [ProtoMember(2)]
        public int LeftAmountToTrigger { get; set; }
    }
}
