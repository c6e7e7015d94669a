/*
 * Lets a flocker collect every power-up prop in the arena at once when the effect fires, wherever
 * the props are.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class CollectPowerUpsAttackEffect : EmptyAttackEffect
    {
        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            this.CollectPowerUps();
            return true;
        }

        private void CollectPowerUps()
        {
            // Only flocker characters collect; for others the trigger does nothing but still
            // returns true.
            FlockerCharacterController flocker = this.Character as FlockerCharacterController;
            if (flocker == null)
            {
                return;
            }

            // The gameplay object is fetched on each trigger, and the effect is skipped if it is
            // absent.
            CoreGamePlayBase gameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if(gameplay == null)
            {
                return;
            }

            List<ArenaProp> allProps = gameplay.GetArenaPropList();
            foreach (ArenaProp prop in allProps)
            {
                // Non-power-up props are left alone.
                if (!prop.IsPowerUp)
                {
                    continue;
                }

                // Each power-up first goes through the flocker's trigger-collision handling and is
                // then hit with the flocker as the hitter.
                flocker.CollisionWithTriggerProp(prop);
                prop.Hit(flocker.gameObject);
            }
        }
    }
}
