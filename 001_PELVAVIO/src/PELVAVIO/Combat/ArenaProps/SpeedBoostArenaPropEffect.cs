/*
 * Speeds up pigs, flockers or props that touch the prop, according to the words in a target list.
 * Each hit adds m_damage along the target's current direction of motion, and every further hit on
 * the same object in one turn adds less by the decay fraction. TurnEnd clears the per-object hit
 * counts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class SpeedBoostArenaPropEffect : EmptyArenaPropEffect
    {
        private bool m_constrainToOriginator;

        private Dictionary<GameObject, int> m_applications = new Dictionary<GameObject, int>();
        /// <summary>
        /// Balancing gives this as a percentage; Init turns it into a fraction, e.g. "25" becomes
        /// 0.25.
        /// </summary>
        private float m_decay = 0.0f;     // percent of damage removed with every application

        private string m_targets = string.Empty;

        public SpeedBoostArenaPropEffect() : base()
        { }

        /// <summary>
        /// Returning false keeps m_damage as the raw boost amount added to speed.
        /// </summary>
        public override bool ScaleDamage()
        { return false; }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            this.m_constrainToOriginator = prop.BalancingData.Parameters.ContainsKey("ConstrainToCreator");
            string decay;
            if (!prop.BalancingData.Parameters.TryGetValue("Decay", out decay) || !float.TryParse(decay, out m_decay))
            {
                m_decay = 0f;
            }
            m_decay = m_decay / 100f;

            // "SpeedBoostTargets" takes precedence over "Targets"; the value is matched by
            // substring, so "Pigs,Props" enables both kinds.
            if (!m_prop.BalancingData.Parameters.TryGetValue("SpeedBoostTargets", out m_targets))
            {
                if (!m_prop.BalancingData.Parameters.TryGetValue("Targets", out m_targets))
                {
                    m_targets = string.Empty;
                }
            }
        }
        
        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();
            if (character == null) return;

            BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
            ArenaProp prop = character.GetComponent<ArenaProp>();
            
            if (controller != null)
            {
                // A controller that is neither a pig nor a flocker passes both checks, and an
                // object with neither a controller nor an ArenaProp is still recorded as a target
                // below.
                if (controller is PigCharacterController && !m_targets.Contains("Pigs")) return;
                if (controller is FlockerCharacterController && !m_targets.Contains("Flockers")) return;
            }
            else if(prop != null)
            {
                if (!m_targets.Contains("Props")) return;
            }

            m_lastTargets.Add(new ArenaPropEffectTarget(character, 0f, this.GetCollisionPoint(character, m_prop.transform.position)));
            if (controller != null)
            {
                // With the constraint set and a flocker creator, only members of that flocker's
                // team are boosted; others are still recorded as targets but unchanged.
                if (m_constrainToOriginator && m_prop.Creator != null)
                {
                    BaseCharacterController owner = m_prop.Creator.GetComponent<BaseCharacterController>();
                    if (owner is FlockerCharacterController)
                    {
                        FlockerTeam team = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(owner as FlockerCharacterController);
                        if (!team.Contains(controller))
                        {
                            return;
                        }
                    }
                }

                if (!m_applications.ContainsKey(character)) m_applications.Add(character, 0);

                // Boost is m_damage * clamp01(1 - decay * n), where n is the earlier hits this
                // turn: with decay 0.25 the third hit (n = 2) adds half, and from the fifth hit (n
                // = 4) on it adds nothing. A zero MoveSpeed stays zero because its normalized
                // vector is zero.
                controller.MoveSpeed += controller.MoveSpeed.normalized * m_damage * Mathf.Clamp01(1 - (m_decay * m_applications[character]));
                m_applications[character]++;
            }

            if (prop != null)
            {
                if (!m_applications.ContainsKey(character)) m_applications.Add(character, 0);

                // An object with both a controller and an ArenaProp shares one counter, so this
                // branch already sees the count raised by the controller branch.
                prop.ApplyForce(prop.CurrentSpeed + prop.CurrentSpeed.normalized * m_damage * Mathf.Clamp01(1 - (m_decay * m_applications[character])));
                m_applications[character]++;
            }
        }

        public override void TurnEnd()
        {
            m_applications.Clear();
        }
    }
}
