using Chimera.Library.Components.DotNet;
using System;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Zone effect that applies deceleration modification to character controllers and arena props.
    /// It is possible to constrain the effect to be only applied to the flocker team
    /// that entered the zone first, see 'arena_props.txt' regarding configuration.
    /// </summary>
    public class AdjustDecelerationArenaPropEffect : ZoneArenaPropEffect
    {
        /// <summary>
        /// Indicates wheter the skill is constrained to be only applied to team members of the 'm_prop.Creator'.
        /// </summary>
        private bool m_constrainToOriginator = false;

        /// <summary>
        /// Effect ref guid.
        /// </summary>
        private string m_effectGuid;

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);

            m_constrainToOriginator = prop.BalancingData.Parameters.ContainsKey("ConstrainToCreator");

            // A unique key, so overlapping zones each add and remove their own modifier.
            m_effectGuid = Guid.NewGuid().ToString();
        }

        protected override void ApplyEffect(BaseCharacterController controller)
        {
            // With the constraint set, only members of the creator's team are slowed; if the
            // creator is not a flocker the constraint is not applied.
            if (m_constrainToOriginator && m_prop.Creator != null)
            {
                BaseCharacterController creator = m_prop.Creator.GetComponent<BaseCharacterController>();
                if (creator is FlockerCharacterController)
                {
                    FlockerTeam team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(creator as FlockerCharacterController);
                    if (!team.Contains(controller))
                        return;
                }
            }

            controller.MovementBehaviour.AddDecelerationModifier(m_effectGuid, m_damage);
        }

        protected override void RemoveEffect(BaseCharacterController controller)
        {
            // Removes without the team check, so this runs for every controller, including those
            // that never received the modifier.
            controller.MovementBehaviour.RemoveDecelerationModifier(m_effectGuid);
        }

        protected override void ApplyEffect(ArenaProp prop)
        {
            prop.AddDecelerationModifier(m_effectGuid, m_damage);
        }

        protected override void RemoveEffect(ArenaProp prop)
        {
            prop.RemoveDecelerationModifier(m_effectGuid);
        }
    }
}
