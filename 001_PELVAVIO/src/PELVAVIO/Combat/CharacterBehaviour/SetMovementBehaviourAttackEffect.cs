/*
 * Temporarily swaps the movement behaviour of characters hit by an attack, and puts the originals
 * back when the attack finishes. Init reads the Reset flag and two behaviour names from the effect
 * parameters, and Prepare starts a fresh cache. Each Trigger stores its target's current behaviour
 * once, then installs a new behaviour that is built by reflection from movement balancing data.
 * Finish restores the cached behaviours only when Reset is set, and empties the cache either way.
 * Pig targets use the PigBehaviour name with its {size} placeholder filled in; every other
 * character uses Behaviour.
 */
using System.Collections.Generic;

using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// SetMovementBehaviourAttackEffect can be used to override any ai settings live
    /// It will cache the current movement behaviour in use and restore afterwards.
    /// </summary>
    public class SetMovementBehaviourAttackEffect : EmptyAttackEffect
    {
        /// <summary>
        /// Holds each character's original behaviour, filled on the first change and drained by
        /// Finish. Only the first entry per character is kept, so several triggers on the same
        /// target within one attack still restore the behaviour it had before any of them.
        /// </summary>
        private Dictionary<BaseCharacterController, IMovementBehaviour> m_cachedBehaviours = null;

        private bool   m_reset             = true;
        private string m_movementBehaviour = string.Empty;
        private string m_pigMovementBehaviour = string.Empty;

        #region IAttackEffect implementation

        public SetMovementBehaviourAttackEffect()
        {
        }

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            m_reset = GetFlagFromParameters("Reset", balancingData.Parameters);
            // A missing or empty name makes SetMovementBehaviour return without touching the
            // target.
            TryGetStringFromParameters("Behaviour", out m_movementBehaviour, balancingData.Parameters);
            TryGetStringFromParameters("PigBehaviour", out m_pigMovementBehaviour, balancingData.Parameters);
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object value = null;
            if (!parameters.TryGetValue("target", out value))
            {
                return false;
            }

            GameObject gameObject = value as GameObject;
            if (gameObject == null)
            {
                return false;
            }

            // Returns true for any target that has a character controller, even when nothing was
            // applied because the name was empty or had no balancing data.
            BaseCharacterController target = gameObject.GetComponent<BaseCharacterController>();
            if (target != null)
            {
                if (target is PigCharacterController)
                {
                    this.SetPigMovementBehaviour(target as PigCharacterController);
                }
                else
                {
                    this.SetMovementBehaviour(target, m_movementBehaviour);
                }

                return true;
            }

            return false;
        }

        public override void Prepare(Vector3 speed, bool lastAttackInTurn)
        {
            base.Prepare(speed, lastAttackInTurn);

            // A fresh cache for each attack, so entries from an earlier attack cannot be restored
            // into this one.
            m_cachedBehaviours = new Dictionary<BaseCharacterController, IMovementBehaviour>();
        }

        public override void Finish()
        {
            base.Finish();

            if (m_reset && m_cachedBehaviours != null)
            {
                foreach (KeyValuePair<BaseCharacterController, IMovementBehaviour> item in m_cachedBehaviours)
                {
                    // Skips characters that are null or destroyed, that have no behaviour now, or
                    // that had none when cached; those keep whatever they currently have.
                    if (item.Key == null || item.Key.MovementBehaviour == null || item.Value == null)
                    {
                        continue;
                    }

                    item.Key.MovementBehaviour = item.Value;
                    // The restored behaviour starts from rest rather than with the push and active
                    // speeds it held when it was replaced.
                    item.Key.MovementBehaviour.PushSpeed = Vector3.zero;
                    item.Key.MovementBehaviour.ActiveSpeed = Vector3.zero;
                }
            }

            if (m_cachedBehaviours != null)
            {
                // Cleared even when Reset is off, so in that case the swapped behaviours stay in
                // place for good.
                m_cachedBehaviours.Clear();
            }
        }

        #endregion

        private void SetPigMovementBehaviour(PigCharacterController pig)
        {
            // The size enum name is lowercased and stripped of 'pig', then substituted for {size}.
            // For example, a name 'PigLarge' becomes 'large', and 'Walk_{size}' becomes
            // 'Walk_large'.
            var size = pig.GetBalancing().SizeType.ToString();
            size = size.ToLower().Replace("pig", string.Empty);

            this.SetMovementBehaviour(pig, m_pigMovementBehaviour.Replace("{size}", size));
        }

        private void SetMovementBehaviour(BaseCharacterController character, string behaviour)
        {
            if (string.IsNullOrEmpty(behaviour))
            {
                return;
            }

            MovementBehaviourBalancingData behaviourData = DIContainerBalancing.MovementBehaviourBalancingDataProvider.GetBalancingData(behaviour) as MovementBehaviourBalancingData;
            if (behaviourData == null)
            {
                return;
            }

            // Created here too, so a Trigger that runs before Prepare still caches the original.
            if (m_cachedBehaviours == null)
            {
                m_cachedBehaviours = new Dictionary<BaseCharacterController, IMovementBehaviour>();
            }

            // The original is cached before the type lookup below. That lookup throws for an
            // unknown template, because throwOnError is true.
            if (!m_cachedBehaviours.ContainsKey(character))
            {
                IMovementBehaviour currentBehaviour = character.MovementBehaviour;
                m_cachedBehaviours.Add(character, currentBehaviour);
            }
            
            // The class name is the namespace, plus BehaviourTemplate, plus 'Behaviour', matched
            // case-insensitively. A template that names no type throws instead of returning null.
            System.Type type = System.Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + behaviourData.BehaviourTemplate + "Behaviour", true, true);

            character.MovementBehaviour = System.Activator.CreateInstance(type) as BaseMovementBehaviour;
            // The new behaviour is configured from the same balancing data that named its type.
            character.MovementBehaviour.Init(character, behaviourData);
        }
    }
}
