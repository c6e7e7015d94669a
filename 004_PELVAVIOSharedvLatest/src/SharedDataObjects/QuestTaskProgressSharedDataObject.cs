/*
 * Protobuf-net record of one task's progress: current and last displayed amounts, target, task
 * type, difficulty and an UpdateWasShown flag. Nothing here keeps the amounts within TargetAmount.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using ProtoBuf;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
    [ProtoContract]
    public class QuestTaskProgressSharedDataObject
    {
        [ProtoMember(1)]
        public string NameID { get; set; }

        [ProtoMember(2)]
        public int CurrentAmount { get; set; }

        [ProtoMember(3)]
        public int LastDisplayedAmount { get; set; }

        [ProtoMember(4)]
        public int TargetAmount { get; set; }

        [ProtoMember(5)]
        public TargetType TaskType { get; set; }

        [ProtoMember(6)]
        public TaskDifficulty Difficulty { get; set; }

        [ProtoMember(7)]
        public bool UpdateWasShown { get; set; }
    }
}
