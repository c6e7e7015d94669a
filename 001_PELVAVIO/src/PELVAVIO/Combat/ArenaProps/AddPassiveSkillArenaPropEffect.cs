/*
 * Gives characters inside the zone a passive skill named in the prop's balancing parameters. Init
 * reads the skill name, the duration, the countdown triggers and the ConstrainToCreator flag, and
 * must run before any apply or remove. ApplyEffect adds the skill as permanent or timed and tags
 * it with a guid that is unique to this effect instance, and RemoveEffect takes off only the
 * skills carrying that guid.
 */
using Chimera.Library.Components.DotNet;
using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Combat.CharacterBehaviour;

namespace PELVAVIO.Combat.ArenaProps
{

    /// <summary>
    /// Zone effect that applies skill modification to character controllers.
    /// It is possible to constrain the effect to be only applied to the flocker team
    /// that entered the zone first, see 'arena_props.txt' regarding configuration.
    /// </summary>
    public class AddPassiveSkillArenaPropEffect : ZoneArenaPropEffect
    {
        /// <summary>
        /// The skill duration if it is not permanent (-1).
        /// </summary>
        private int m_skillDuration = 0;

        /// <summary>
        /// Indicates wheter the skill is constrained to be only applied to team members of the 'm_prop.Creator'.
        /// </summary>
        private bool m_constrainToOriginator = false;

        /// <summary>
        /// Created anew in each Init so that RemoveEffect strips only skills this effect instance
        /// added, even when several zones grant the same skill.
        /// </summary>
        private string m_effectReferenceGuid = string.Empty;

        private string m_skillName = string.Empty;
        private List<BehaviourTriggers> m_skillCountdownTriggers = new List<BehaviourTriggers>();

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);

            m_effectReferenceGuid = Guid.NewGuid().ToString();

            // A missing name leaves the string empty, and ApplyEffect then does nothing.
            if (!prop.BalancingData.Parameters.TryGetValue("SkillName", out m_skillName))
                m_skillName = string.Empty;

            string durationStr = string.Empty;
            // A missing or non-numeric duration becomes 0, which ApplyEffect treats as a permanent
            // skill.
            if (!prop.BalancingData.Parameters.TryGetValue("SkillDuration", out durationStr) || !int.TryParse(durationStr, out m_skillDuration))
                m_skillDuration = 0;

            m_skillCountdownTriggers = new List<BehaviourTriggers>();
            // durationStr is reused to hold the trigger list, whose names are separated by '&';
            // each name is parsed on its own, and unknown ones are logged and skipped without
            // stopping the rest.
            if (prop.BalancingData.Parameters.TryGetValue("SkillCountdownTrigger", out durationStr) && !string.IsNullOrEmpty(durationStr))
            {
                string[] triggerList = durationStr.Split('&');
                foreach (string t in triggerList)
                {
                    try
                    {
                        BehaviourTriggers trigger = (BehaviourTriggers)System.Enum.Parse(typeof(BehaviourTriggers), t);
                        m_skillCountdownTriggers.Add(trigger);
                    }
                    catch (Exception ex)
                    {
                        DIContainer.Logger.Error("Unable to cast trigger '"+t+"' to BehaviourTriggers enum; ignoring it.", ex);
                    }
                }
            }

            // A timed skill needs at least one trigger to count down on, so PigTurn is used when
            // none parsed.
            if (m_skillDuration > 0 && m_skillCountdownTriggers.Count < 1)
            {
                DIContainer.Logger.Error(GetType(), "No remove triggers specified for AddPassiveSkillArenaPropEffect, using 'BehaviourTriggers.PigTurn'.");
                m_skillCountdownTriggers.Add(BehaviourTriggers.PigTurn);
            }

            // Only the presence of the key matters; its value is ignored.
            m_constrainToOriginator = prop.BalancingData.Parameters.ContainsKey("ConstrainToCreator");
        }

        protected override void ApplyEffect(BaseCharacterController controller)
        {
            if (String.IsNullOrEmpty(m_skillName) || controller == null)
                return;

            BaseCharacterController creator = null;
            // The creator stays null when the prop has no Creator or that object has no character
            // controller.
            if (m_prop.Creator != null)
                creator = m_prop.Creator.GetComponent<BaseCharacterController>();

            // The originator constraint is passed on to the controller rather than checked here.
            if (m_skillDuration <= 0)
                controller.AddPermanentPassiveSkill(m_skillName, creator, m_constrainToOriginator, m_effectReferenceGuid, false);
            else
                controller.AddTimedPassiveSkill(m_skillName, creator, m_constrainToOriginator, m_skillDuration, m_skillCountdownTriggers, m_effectReferenceGuid);
        }

        protected override void RemoveEffect(BaseCharacterController controller)
        {
            if (controller == null)
                return;

            controller.RemovePassiveSkill(m_effectReferenceGuid);
        }
    }
}
