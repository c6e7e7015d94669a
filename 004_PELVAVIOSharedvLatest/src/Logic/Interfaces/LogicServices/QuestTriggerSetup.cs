using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices
{
    public class QuestTriggerSetup
    {
        public TargetType m_TriggerTargetType;
        public string m_TriggerTargetName;
        public TriggerRequirementOperationType m_OperationType = TriggerRequirementOperationType.Increment;
        public int m_Value;

        public QuestTriggerSetup(TargetType triggerTargetType, string triggerTargetName, TriggerRequirementOperationType operationType, int triggerChangeValue)
        {
            m_TriggerTargetType = triggerTargetType;
            m_TriggerTargetName = triggerTargetName;
            m_OperationType = operationType;
            m_Value = triggerChangeValue;
        }

        /// <summary>
        /// This overload keeps m_OperationType at its field default of Increment and leaves m_Value
        /// at zero: the trigger counts one, which needs no value.
        /// </summary>
        public QuestTriggerSetup(TargetType triggerTargetType, string triggerTargetName)
        {
            m_TriggerTargetType = triggerTargetType;
            m_TriggerTargetName = triggerTargetName;
        }
    }

    public class QuestTriggerDoneState
    {
        public TaskBalancingData m_QuestTrigger;
        public int m_Done;
    }
}
