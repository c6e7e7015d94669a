/*
 * Changes the speed of every character active in the current team's running attack when the prop
 * is hit, whatever object did the hitting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class SlowFlockersInRangeArenaPropEffect : EmptyArenaPropEffect
    {
        private CoreGamePlayBase m_coreGame;

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();

            // Nothing happens unless the current team has a character whose attack is still
            // running.
            if (m_coreGame.m_CurrentFlockerTeam.CurrentCharacter == null || m_coreGame.m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour == null || m_coreGame.m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour.IsAttackFinished())
            {
                return;
            }
            // The hit object is ignored; targets come from the running attack's active characters,
            // and null entries are skipped.
            List<BaseCharacterController> characters = m_coreGame.m_CurrentFlockerTeam.CurrentCharacter.AttackBehaviour.GetActiveCharacters();

            foreach (BaseCharacterController characterController in characters)
            {
                if (characterController == null)
                {
                    continue;
                }

                // Each target is recorded before its speed changes. Example: a speed of 10 with
                // m_damage -4 becomes 6, and with -12 it is clamped to 0.
                m_lastTargets.Add(new ArenaPropEffectTarget(characterController.gameObject, 0f, GetCollisionPoint(characterController.gameObject, m_prop.transform.position)));

                // Magnitude is raised by m_damage, so a negative value slows, down to a stop; the
                // direction is kept.
                characterController.MoveSpeed = characterController.MoveSpeed.normalized * Mathf.Max(0, characterController.MoveSpeed.magnitude + m_damage);
            }
        }
    }
}
