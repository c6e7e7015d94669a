/*
 * Extends the kick so that, once the struck character has come to rest, a second skill named by
 * the ExplosionBehaviour parameter runs centred on it. Init builds that skill by reflection and
 * initialises it for the kicking character. WaitForTarget runs it before marking the attack
 * finished, and CleanUpAttackState cleans it up before the base cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Combat.CharacterBehaviour;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    ///     Thorws pigs and executes an explosion damage behaviour on impact
    /// </summary>
    public class ThrowPigExplodeAttackBehaviour : ThrowPigAttackBehaviour
    {
        private string m_explosionBehaviourName;

        private ICombatBehaviour m_explosionBehaviour;

        public override ICombatBehaviour Init(BaseCharacterController characterController,
            CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_explosionBehaviour = null;
            m_explosionBehaviourName = string.Empty;
            // A missing key leaves the name null and no explosion behaviour; a name with no
            // balancing data does the same.
            if (skillBalancing.Parameters.TryGetValue("ExplosionBehaviour", out m_explosionBehaviourName))
            {
                if (!String.IsNullOrEmpty(m_explosionBehaviourName))
                {
                    CombatSkillBalancingData explosionData =
                        DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(
                            m_explosionBehaviourName);
                    if (explosionData != null)
                    {
                        // Resolved like the pig skill in the base class; an unknown type name
                        // throws.
                        m_explosionBehaviour =
                            Activator.CreateInstance(
                                    Type.GetType(
                                        "PELVAVIO.Combat.CharacterBehaviour." + explosionData.TargetingBehaviour +
                                        "Behaviour",
                                        true, true)) as
                                ICombatBehaviour;
                        // Initialised for the kicking character, not the struck one.
                        m_explosionBehaviour.Init(characterController, explosionData);
                    }
                }
            }

            return this;
        }

        protected override IEnumerator WaitForTarget()
        {
            if (asa != null)
            {
                // Looks on the hit object itself before its parents.
                BaseCharacterController character = asa.GetComponent<BaseCharacterController>();
                if (character == null)
                {
                    character = asa.GetComponentInParent<BaseCharacterController>();
                }
                if (character != null)
                {
                    yield return new WaitUntil(() => character.CurrentSpeed.sqrMagnitude <= 0.000001f);
                    if (m_explosionBehaviour != null)
                    {
                        // The kicker hosts the explosion coroutine and waits for it to end; the
                        // struck object's transform is passed as its center.
                        yield return
                            CharacterController.StartCoroutine(m_explosionBehaviour.Execute(Vector3.zero, false,
                                new Dictionary<string, object> {{"center", asa.transform}}));
                    }
                }
            }
            // Also reached when nothing was struck; then no explosion runs.
            m_attackFinished = true;
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            if (m_explosionBehaviour != null)
            {
                // The explosion is cleaned up first, then the base restores any pig and resets the
                // anchor.
                m_explosionBehaviour.CleanUpAttackState(moved, callBase);
            }

            base.CleanUpAttackState(moved, callBase);
        }
    }
}
