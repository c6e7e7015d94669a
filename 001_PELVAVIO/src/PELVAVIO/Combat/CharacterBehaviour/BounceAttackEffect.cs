/*
 * Knocks a pig character back away from a hit target, optionally only when the target carries one
 * of the configured tags. Init reads the force and collects tag names from parameter keys. Trigger
 * checks the target and its tags, and Bounce flattens the direction, applies the push and
 * knockback, and nudges the position.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class BounceAttackEffect : EmptyAttackEffect
    {
        private float m_bounceForce;
        private List<string> m_tags;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            if (!this.TryGetFloatFromParameters("BounceForce", out m_bounceForce, balancingData.Parameters, skillBalancing.Parameters))
            {
                m_bounceForce = 0.0f;
            }

            // Tags come from parameter keys, not values: "Tag:Wood" adds "Wood", a key without a
            // colon adds nothing, and only the part after the first colon is kept.
            m_tags = new List<string>();
            foreach (KeyValuePair<string, float> pair in balancingData.Parameters)
            {
                if(!pair.Key.StartsWith("Tag"))
                {
                    continue;
                }

                string[] tokens = pair.Key.Split(':');
                if(tokens.Length > 1)
                {
                    m_tags.Add(tokens[1]);
                }
            }
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object obj = null;
            if (!parameters.TryGetValue("target", out obj))
            {
                return false;
            }

            GameObject target = obj as GameObject;
            if (target == null)
            {
                return false;
            }

            TagHandler tagHandler = target.GetComponent<TagHandler>();
            // With no tags configured every target bounces; otherwise the target needs a
            // TagHandler that reports at least one of the tags.
            if (m_tags.Count > 0 && (tagHandler == null || !tagHandler.HasAtLeastOneTag(m_tags)))
            {
                return false;
            }

            // The direction points from the target to the character, so the character is pushed
            // away from what it hit.
            this.Bounce(this.Character.transform.position - target.transform.position);
            return true;
        }

        private void Bounce(Vector3 direction)
        {
            // Non-pig characters do not bounce, yet Trigger has already returned true for them.
            if(!(this.Character is PigCharacterController))
            {
                return;
            }

            // Zeroing y keeps the bounce horizontal before normalizing.
            Vector3 dir = direction;
            dir.y = 0.0f;
            dir = dir.normalized;
            this.Character.PushSpeed = dir * m_bounceForce;
            (this.Character as PigCharacterController).KnockBack(dir * m_bounceForce, false, false, true);

            // Moves the character one fixed physics step along the bounce at its current speed;
            // for example, speed 10 and a 0.02 step give 0.2 units.
            this.Character.transform.position += dir.normalized * this.Character.CurrentSpeed.magnitude * Time.fixedDeltaTime;
        }
    }
}
