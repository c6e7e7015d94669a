/*
 * Damages every target of the chosen kinds within a radius of the prop, and farther targets are
 * hit later. Init reads which kinds to hit. Each Hit reads the radius and expansion time, then
 * finds pigs, props and flocker teams through the core gameplay object. It starts one coroutine
 * per target on that object and records each target with its delay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// arena prop effect which can hit targets in a radius. If the prop makes a delayed damage
    /// animation, the damage will dealt to targets delayed as soon as the damage animation hits.
    /// By default pigs, props and flockers are hit.
    /// </summary>
    public class DealDamageInRangeArenaPropEffect : EmptyArenaPropEffect
    {
        float m_duration;
        float m_radius;
        bool m_includeSelf;
        /// <summary>
        /// Matched by substring against Pigs, Props and Flockers; an empty value means all three
        /// kinds are hit.
        /// </summary>
        string m_targets = string.Empty;

        public DealDamageInRangeArenaPropEffect()
        {
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_prop.ArenaPropDamage = 1.0f;
            // Only the presence of AffectSelf matters; it lets the prop include itself among the
            // props it hits.
            m_includeSelf = m_prop.BalancingData.Parameters.ContainsKey("AffectSelf");
            if (!m_prop.BalancingData.Parameters.TryGetValue("Targets", out m_targets))
            {
                m_targets = string.Empty;
            }
        }

        public override void Hit(GameObject character)
        {
            if (m_prop == null)
                return;
            m_lastTargets.Clear();
            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core == null)
                return;

            // Radius and expansion time are parsed again on every Hit. A failed parse logs an
            // error and leaves the value at 0.
            if (!float.TryParse(m_prop.GetParameter("DamageRadius"), out m_radius))
            {
                Debug.LogError("could not parse value of \"radius\" of prop " + m_prop.GetBalancing().NameId);
            }
            if (!float.TryParse(m_prop.GetParameter("DamageExpansionTime"), out m_duration))
            {
                Debug.LogError("could not parse value of \"duration\" of prop " + m_prop.GetBalancing().NameId);
            }


            // Because these are substring checks, a value such as PigsAndProps enables both
            // categories.
            if (string.IsNullOrEmpty(m_targets) || m_targets.Contains("Pigs"))
            {
                List<BaseCharacterController> enemies = core.GetAllEnemiesWithinDistance(m_prop.transform.position, m_radius);
                foreach (BaseCharacterController nextEnemy in enemies)
                {
                    // The delay grows with distance and is capped at the full expansion time. With
                    // radius 4 and time 0.8 s, a pig 2 units away waits 2 / 4 * 0.8 = 0.4 s, and
                    // anything at or beyond the radius waits 0.8 s.
                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - nextEnemy.transform.position).magnitude / m_radius) * m_duration;
                    // The coroutine is started on the core object, so its lifetime follows that
                    // object rather than this effect. The pig is hit with no attacker and the
                    // prop's position as the hit point.
                    core.StartCoroutine(HitPigInRangeDelayed(nextEnemy, m_pigDamage, m_prop.transform.position, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(nextEnemy.gameObject, delay, GetCollisionPoint(nextEnemy.gameObject, m_prop.transform.position)));
                }
            }

            if (string.IsNullOrEmpty(m_targets) || m_targets.Contains("Props"))
            {
                // When self is excluded, the prop is passed as the object to leave out, and the
                // loop below skips it again.
                List<ArenaProp> props = core.GetAllArenaPropsWithinDistance(m_prop.transform.position, m_radius, m_includeSelf ? null : m_prop);
                foreach (ArenaProp nextProp in props)
                {
                    if (!m_includeSelf && nextProp == m_prop)
                        continue;

                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - nextProp.transform.position).magnitude / m_radius) * m_duration;
                    core.StartCoroutine(HitArenaPropDelayed(nextProp, m_pigDamage, m_prop.transform.position, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(nextProp.gameObject, delay, GetCollisionPoint(nextProp.gameObject, m_prop.transform.position)));
                }
            }

            if (string.IsNullOrEmpty(m_targets) || m_targets.Contains("Flockers"))
            {
                BaseCharacterController closestFlocker = core.GetPlayerFlockerTeam().GetClosestFlockerToPosition(m_prop.transform.position);
                // Only the flocker closest to the prop decides whether its team is in range; the
                // whole team then takes the flocker damage.
                if ((m_prop.transform.position - closestFlocker.transform.position).magnitude < m_radius)
                {
                    // The hit animation plays immediately, while the team damage waits for the
                    // delay.
                    closestFlocker.PlayGetHit();
                    // Here the delay is measured to the team's transform rather than to the
                    // closest flocker.
                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - core.GetPlayerFlockerTeam().transform.position).magnitude / m_radius) * m_duration;
                    core.StartCoroutine(HitFlockerTeamWithDelay(core.GetPlayerFlockerTeam(), m_flockerDamage, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(closestFlocker.gameObject, delay, GetCollisionPoint(closestFlocker.gameObject, m_prop.transform.position)));
                }

                // In PvP the opponent team is tested the same way, so one prop can hit both teams.
                if (core is CoreGamePlayPvP)
                {
                    CoreGamePlayPvP pvp = core as CoreGamePlayPvP;
                    closestFlocker = pvp.GetOpponentFlockerTeam().GetClosestFlockerToPosition(m_prop.transform.position);
                    if ((m_prop.transform.position - closestFlocker.transform.position).magnitude < m_radius)
                    {
                        closestFlocker.PlayGetHit();
                        float delay = Mathf.Min(1.0f, (m_prop.transform.position - pvp.GetOpponentFlockerTeam().transform.position).magnitude / m_radius) * m_duration;
                        core.StartCoroutine(HitFlockerTeamWithDelay(pvp.GetOpponentFlockerTeam(), m_flockerDamage, delay));
                        m_lastTargets.Add(new ArenaPropEffectTarget(closestFlocker.gameObject, delay, GetCollisionPoint(closestFlocker.gameObject, m_prop.transform.position)));
                    }
                }
            }
        }

        /// <summary>
        /// Applies the damage once the delay has passed. The amount and position are the values
        /// captured when Hit started the coroutine.
        /// </summary>
        private IEnumerator HitPigInRangeDelayed(BaseCharacterController controller, float damage, Vector3 pos, float delay)
        {
            yield return new WaitForSeconds(delay);

            controller.GetHit(null, damage, pos);
        }

        private IEnumerator HitArenaPropDelayed(ArenaProp prop, float damage, Vector3 pos, float delay)
        {
            yield return new WaitForSeconds(delay);

            prop.Hit(m_prop.gameObject, damage, m_attackElement);
        }

        /// <summary>
        /// Damages the whole team after the delay, using the same FlockerTeam.Hit call as the other
        /// effects.
        /// </summary>
        private IEnumerator HitFlockerTeamWithDelay(FlockerTeam team, float damage, float delay)
        {
            yield return new WaitForSeconds(delay);
            team.Hit(damage, false);
        }
    }
}
