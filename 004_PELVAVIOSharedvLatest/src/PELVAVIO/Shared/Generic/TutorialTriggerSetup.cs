/*
 * One tutorial trigger as TutorialStepSerializerHelper fills it; TriggerId is empty when no id was
 * given.
 */
using ProtoBuf;

namespace PELVAVIO.Shared.Generic
{
    [ProtoContract]
    public class TutorialTriggerSetup
    {
        [ProtoMember(1)]
        public TutorialStepTriggerType TriggerType { get; set; }

        [ProtoMember(2)]
        public string TriggerId { get; set; }
    }
}
