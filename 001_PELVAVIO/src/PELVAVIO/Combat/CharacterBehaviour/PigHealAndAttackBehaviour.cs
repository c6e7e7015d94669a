using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    /// <summary>
    /// Heals the pig by a percentage of its health and then throws a projectile at the target.
    /// </summary>
    public class PigHealAndAttackBehaviour : PigThrowAttackBehaviour
    {
        private float m_healPercentage;

        public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
        {
            // Default is 0.01, which is 0.01 percent of health because the value is divided by 100
            // in Execute.
            m_healPercentage = 0.01f;

            if (skillBalancing.Parameters.ContainsKey("HealPercentage") && !float.TryParse(skillBalancing.Parameters["HealPercentage"], out m_healPercentage))
            {
                m_healPercentage = 0.01f;
            }

            // The base Init runs last, after the heal percentage has been read.
            return base.Init(characterController, skillBalancing);
        }

        /// <summary>
        /// Executes the preparation of this behaviour.
        /// </summary>
        /// <param name="speed">Speed of the Player.</param>
        /// <param name="lastAttackInTurn">Flag whether this is the last Action in this turn.</param>
        /// <param name="parameters">Additional parameters to execute this behaviour.</param>
        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            PrepareExecution();

            CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            PigCharacterController pig = CharacterController as PigCharacterController;
            // The parameter is a percentage: 500 health at 10 heals 500 * 10 / 100 = 50.
            float healAmount = (pig.ModifiedHealth * m_healPercentage) / 100f;
            pig.CurrentHealth += healAmount;
            // Clamped so healing never exceeds the modified maximum health.
            pig.CurrentHealth = Mathf.Clamp(pig.CurrentHealth, 0, pig.ModifiedHealth);

            // The throw starts only after healing has been applied.
            yield return coreGamePlay.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));

            CleanUpExecution();
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            // Pig never moves to the target.
            base.CleanUpAttackState(false, callBase);
        }
    }
}
