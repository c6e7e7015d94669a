/*
 * Counts down the prop's remaining turns and destroys the prop when they run out. The count is
 * held in m_damage. Each TurnEnd lowers it by one and shows it on the prop's turn counter, and at
 * zero or below it removes the prop through a large health reduction. SetRemainingTurns and
 * GetRemainingTurns overwrite and read that count.
 */
using UnityEngine;
using PELVAVIO.Combat;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Arena prop effect which removes / despawns the arena prop after a certain amount of turns.
    /// </summary>
    public class DestroySelfArenaPropEffect : EmptyArenaPropEffect
    {
        CoreGamePlayBase m_coreGame;
        bool m_isConstrained;
        bool m_ignoreOneHit;

        public DestroySelfArenaPropEffect()
        {
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_isConstrained = m_prop.BalancingData.Parameters.ContainsKey("ConstrainToCreator");
            // IgnoreFirstHit makes the first TurnEnd a no-op, so a count of 2 lasts three turn
            // ends.
            m_ignoreOneHit = m_prop.BalancingData.Parameters.ContainsKey("IgnoreFirstHit");
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override void TurnEnd()
        {
            if (m_ignoreOneHit)
            {
                m_ignoreOneHit = false;
                return;
            }

            // With ConstrainToCreator, the count drops only on turns of the creator's own flocker
            // team. A creator that is not a flocker is counted every turn.
            if (m_isConstrained && m_prop.Creator != null)
            {
                FlockerCharacterController flocker = m_prop.Creator.GetComponent<FlockerCharacterController>();
                if (flocker != null)
                {
                    FlockerTeam team = m_coreGame.GetTeamForFlocker(flocker);
                    if (team != null && team != m_coreGame.m_CurrentFlockerTeam)
                    {
                        // don't update this prop
                        return;
                    }
                }
            }

            // The starting count may already have been scaled by base Init, because this effect
            // keeps ScaleDamage true.
            m_damage--;
            m_prop.SetTurnCounter((int)m_damage);
            if (m_damage <= 0.0f)
            {
                m_prop.ReduceHealth(999.0f);
            }
        }

        public int GetRemainingTurns()
        {
            // The count is rounded because it is stored as a float.
            return Mathf.RoundToInt(m_damage);
        }

        public void SetRemainingTurns(int turns)
        {
            m_damage = turns;
            m_prop.SetTurnCounter(turns);
        }
    }
}
