/*
 * Raises the power-up effectiveness of a flocker's whole team by a percentage and withdraws it
 * when the remove trigger fires. Each Trigger resolves a target flocker and looks up its team
 * through CoreGamePlayBase. It then either writes or deletes this instance's entry in the team's
 * PowerUpEffectivenessModifiersInPercent, keyed by a guid created in Init. Because the key is per
 * instance, repeated triggers overwrite rather than stack, and removal touches only this
 * instance's entry.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class IncreasePowerUpEffectivenessAttackEffect : EmptyAttackEffect
    {
        private string m_effectIdentificationGuid;
        /// <summary>
        /// Init reassigns this through GetEnumFromParameters, passing FinishUse as the default.
        /// </summary>
        private AttackEffectTriggers m_removeTrigger = AttackEffectTriggers.FinishUse;
        private int m_increaseInPercent;

        public IncreasePowerUpEffectivenessAttackEffect()
            : base() { }

        public override void GetLocaTags(ICombatantData combatant, ref Dictionary<string, string> tags, BaseCharacterController controller = null, int recursionLevel = 0, bool obfuscate = false)
        {
            tags.Add("{increase_effectiveness}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_increaseInPercent));
            base.GetLocaTags(combatant, ref tags, controller, recursionLevel, obfuscate);
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!TryGetIntFromParameters("IncreaseInPercent", out m_increaseInPercent, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_increaseInPercent = 0;
            }

            GetEnumFromParameters("RemoveTrigger", out m_removeTrigger, AttackEffectTriggers.FinishUse, balancingData.Parameters, skillBalancing.Parameters);
            // A new random key on each Init, so two instances of the same skill keep separate
            // entries in the team's dictionary.
            m_effectIdentificationGuid = System.Guid.NewGuid().ToString();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger) && trigger != m_removeTrigger)
            {
                return false;
            }

            BaseCharacterController target;
            object pValue = null;
            // Without a target parameter the effect applies to its own character; a target that is
            // not a GameObject with a BaseCharacterController aborts the trigger.
            if (!parameters.TryGetValue("target", out pValue))
                target = Character;
            else
            {
                var go = pValue as UnityEngine.GameObject;
                if (go == null || (target = go.GetComponent<BaseCharacterController>()) == null)
                    return false;
            }

            if (target == null || !(target is FlockerCharacterController))
            {
                return false;
            }

            var vFxMgr = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (vFxMgr == null)
                return false;

            FlockerTeam team = vFxMgr.GetTeamForFlocker(target as FlockerCharacterController);
            if (team == null)
                return false;                

            // The remove check comes first, so a trigger that is both an own trigger and the
            // remove trigger removes rather than applies.
            if (trigger == m_removeTrigger)
            {
                team.PowerUpEffectivenessModifiersInPercent.Remove(m_effectIdentificationGuid);
            }
            else
            {
                team.PowerUpEffectivenessModifiersInPercent[m_effectIdentificationGuid] = m_increaseInPercent;
            }

            return true;
        }
    }
}
