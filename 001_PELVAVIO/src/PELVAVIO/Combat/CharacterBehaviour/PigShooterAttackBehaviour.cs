/*
 * Runs a pig shooter's attack, which marks the skill as used, raises the Impact state at once and
 * can chain a second skill. Init can build that follow-up behaviour by reflection from its
 * balancing entry. Execute waits until the pig has come to rest and then awaits the follow-up.
 * m_attackFinished stays false until the whole sequence ends. Pigs it hits are knocked back with
 * the shooter's push speed.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigShooterAttackBehaviour : BaseAttackBehaviour
    {
        #region private members
        private string m_finishBehaviourName;
        /// <summary>
        /// Null unless the MovementFinishBehaviour parameter names existing skill balancing.
        /// </summary>
        private ICombatBehaviour m_finishBehaviour;
        #endregion

        #region public methods
        public PigShooterAttackBehaviour() : base()
        {
        }

        public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_finishBehaviour = null;
            m_finishBehaviourName = string.Empty;

            if (skillBalancing.Parameters.TryGetValue("MovementFinishBehaviour", out m_finishBehaviourName) && !string.IsNullOrEmpty(m_finishBehaviourName))
            {
                CombatSkillBalancingData balancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_finishBehaviourName);
                if (balancing != null)
                {
                    // The type name is built from TargetingBehaviour, so "PigSpawn" resolves to
                    // PigSpawnBehaviour. Lookup ignores case and throws if no such type exists.
                    m_finishBehaviour = System.Activator.CreateInstance(System.Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + balancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
                    m_finishBehaviour.Init(characterController, balancing);
                }
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters = null)
        {
            if (parameters == null)
            {
                parameters = new Dictionary<string, object>();
            }
            parameters.Add("speed", speed);
            parameters.Add("lastAttackInTurn", lastAttackInTurn);

            m_attackFinished = false;

            this.CharacterController.HasUsedSkill = true;

            this.TriggerVisualEffect(VFXTrigger.Start);
            this.TriggerVisualEffect(VFXTrigger.MovementStarted);

            // Impact is raised before any movement wait, at the start of the attack.
            this.FireStateReachedEvent(PELVAVIO.Shared.vLatest.BalancingData.CombatBehaviourState.Impact);

            this.PrepareAttackEffects(speed, lastAttackInTurn, parameters);

            if (m_finishBehaviour != null)
            {
                // Polls each frame until the speed is at most 0.001 (squared 1e-6).
                yield return new WaitUntil(() => this.CharacterController.CurrentSpeed.sqrMagnitude <= 1e-06f);

                // The finishing skill gets a copy of the dictionary without "speed" and
                // "lastAttackInTurn".
                Dictionary<string, object> finishParameters = new Dictionary<string, object>(parameters);
                finishParameters.Remove("speed");
                finishParameters.Remove("lastAttackInTurn");
                // The shown Execute methods Add "speed" and "lastAttackInTurn" themselves, and
                // Dictionary.Add would throw on the keys copied from here, so they are removed
                // first.
                yield return this.CharacterController.StartCoroutine(m_finishBehaviour.Execute(speed, lastAttackInTurn, finishParameters));
            }

            m_attackFinished = true;
        }

        public override void KnockBack(BaseCharacterController other, bool critical)
        {
            // Only pigs are pushed; any other character is ignored.
            if (!(other is PigCharacterController))
            {
                return;
            }

            (other as PigCharacterController).KnockBack(this.CharacterController.PushSpeed, critical, true);
        }

        public override float GetPushMagnitude(BaseCharacterController other)
        {
            // The same magnitude is used whoever the other character is.
            return this.CharacterController.PushSpeed.magnitude;
        }
        #endregion
    }
}
