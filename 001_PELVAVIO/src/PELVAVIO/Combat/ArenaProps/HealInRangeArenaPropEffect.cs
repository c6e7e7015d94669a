/*
 * Heals pigs, other props and flocker teams within a radius of the prop, and each heal lands after
 * a delay that grows with distance. Init reads the radius, the expansion time and four on/off
 * switches from the balancing parameters. Hit finds targets through the core gameplay object,
 * starts one coroutine per target on it and records each target with its delay. The healed amount
 * is m_damage, used either as a flat value or as a fraction of the target's maximum health.
 */
using PELVAVIO.Combat;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// arena prop effect which can heal targets in a radius. If the prop makes a delayed heal
    /// animation, the healing will dealt to targets delayed as soon as the healing animation hits.
    /// Pigs, players and props are only healed if enabled by the balancing parameters.
    /// </summary>
    public class HealInRangeArenaPropEffect : EmptyArenaPropEffect
    {
        float m_duration;
        float m_radius;
        bool m_usePercentage;
        bool m_healPlayers;
        bool m_healPigs;
        bool m_healProps;

        public HealInRangeArenaPropEffect()
        {
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);

            // Unlike the damage-in-range effect, radius and expansion time are read once here. A
            // failed parse logs an error and leaves the value at 0.
            if (!float.TryParse(m_prop.GetParameter(ArenaPropEffectConstant.DAMAGE_RADIUS), out m_radius))
            {
                Debug.LogError("could not parse value of \"radius\" of prop " + m_prop.GetBalancing().NameId);
            }
            if (!float.TryParse(m_prop.GetParameter(ArenaPropEffectConstant.DURATION_DURATION), out m_duration))
            {
                Debug.LogError("could not parse value of \"duration\" of prop " + m_prop.GetBalancing().NameId);
            }

            // A switch is on when its key exists and its value is anything other than false in any
            // letter case, so True, yes or an empty value all count as on.
            m_usePercentage = m_prop.BalancingData.Parameters.ContainsKey("HealPercentage") && !m_prop.BalancingData.Parameters["HealPercentage"].ToLower().Equals("false");
            if (m_usePercentage)
            {
                // In percentage mode the amount becomes a fraction, so 25 gives 0.25, a quarter of
                // the target's maximum health. This division runs after base Init has already
                // scaled m_damage.
                m_damage /= 100.0f;
            }

            // All three target kinds are off unless enabled, so a prop with none of these switches
            // heals nothing.
            m_healPlayers = m_prop.BalancingData.Parameters.ContainsKey("HealPlayers") && !m_prop.BalancingData.Parameters["HealPlayers"].ToLower().Equals("false");
            m_healPigs = m_prop.BalancingData.Parameters.ContainsKey("HealPigs") && !m_prop.BalancingData.Parameters["HealPigs"].ToLower().Equals("false");
            m_healProps = m_prop.BalancingData.Parameters.ContainsKey("HealProps") && !m_prop.BalancingData.Parameters["HealProps"].ToLower().Equals("false");
        }

        public override void Hit(GameObject character)
        {
            if (m_prop == null)
                return;
            // Because the list is cleared before the core lookup, a missing core leaves an empty
            // target list.
            m_lastTargets.Clear();
            CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if (core == null)
                return;

            if (m_healPigs)
            {
                List<BaseCharacterController> enemies = core.GetAllEnemiesWithinDistance(m_prop.transform.position, m_radius);
                foreach (BaseCharacterController nextEnemy in enemies)
                {
                    // The delay is min(1, distance / radius) times the expansion time. With radius
                    // 5 and time 1 s, a pig 2.5 units away is healed after 0.5 s.
                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - nextEnemy.transform.position).magnitude / m_radius) * m_duration;
                    core.StartCoroutine(HealPigDelayed(nextEnemy, m_damage, m_prop.transform.position, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(nextEnemy.gameObject, delay, GetCollisionPoint(nextEnemy.gameObject, m_prop.transform.position)));
                }
            }

            if (m_healProps)
            {
                // The prop passes itself to be left out and the loop skips it again, so it never
                // heals itself.
                List<ArenaProp> props = core.GetAllArenaPropsWithinDistance(m_prop.transform.position, m_radius, m_prop);
                foreach (ArenaProp nextProp in props)
                {
                    if (nextProp == m_prop)
                        continue;

                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - nextProp.transform.position).magnitude / m_radius) * m_duration;
                    core.StartCoroutine(HealArenaPropDelayed(nextProp, m_damage, m_prop.transform.position, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(nextProp.gameObject, delay, GetCollisionPoint(nextProp.gameObject, m_prop.transform.position)));
                }
            }

            if (m_healPlayers)
            {
                BaseCharacterController closestFlocker = core.GetPlayerFlockerTeam().GetClosestFlockerToPosition(m_prop.transform.position);
                // Only the closest flocker decides whether the team is in range; the whole team is
                // then healed.
                if ((m_prop.transform.position - closestFlocker.transform.position).magnitude < m_radius)
                {
                    // The delay is measured to the team's transform, not to that flocker.
                    float delay = Mathf.Min(1.0f, (m_prop.transform.position - core.GetPlayerFlockerTeam().transform.position).magnitude / m_radius) * m_duration;
                    core.StartCoroutine(HealFlockerTeamDelayed(core.GetPlayerFlockerTeam(), m_damage, delay));
                    m_lastTargets.Add(new ArenaPropEffectTarget(closestFlocker.gameObject, delay, GetCollisionPoint(closestFlocker.gameObject, m_prop.transform.position)));
                }

                // In PvP the opponent team can be healed by the same prop under the same test.
                if (core is CoreGamePlayPvP)
                {
                    CoreGamePlayPvP pvp = core as CoreGamePlayPvP;
                    closestFlocker = pvp.GetOpponentFlockerTeam().GetClosestFlockerToPosition(m_prop.transform.position);
                    if ((m_prop.transform.position - closestFlocker.transform.position).magnitude < m_radius)
                    {
                        float delay = Mathf.Min(1.0f, (m_prop.transform.position - pvp.GetOpponentFlockerTeam().transform.position).magnitude / m_radius) * m_duration;
                        core.StartCoroutine(HealFlockerTeamDelayed(pvp.GetOpponentFlockerTeam(), m_damage, delay));
                        m_lastTargets.Add(new ArenaPropEffectTarget(closestFlocker.gameObject, delay, GetCollisionPoint(closestFlocker.gameObject, m_prop.transform.position)));
                    }
                }
            }
        }

        private IEnumerator HealPigDelayed(BaseCharacterController controller, float amount, Vector3 pos, float delay)
        {
            yield return new WaitForSeconds(delay);

            // Characters that are not pigs reach this point but receive no heal.
            PigCharacterController pig = controller as PigCharacterController;
            if (pig != null)
            {
                if (m_usePercentage)
                {
                    // A percentage heal with current health 100, ModifiedHealth 400 and amount
                    // 0.25 gives 100 + 100 = 200. Results are clamped to the range 0 to
                    // ModifiedHealth, so a heal never overfills.
                    pig.CurrentHealth = Mathf.Clamp(pig.CurrentHealth + pig.ModifiedHealth * amount, 0.0f, pig.ModifiedHealth);
                }
                else
                {
                    pig.CurrentHealth = Mathf.Clamp(pig.CurrentHealth + amount, 0.0f, pig.ModifiedHealth);
                }

                pig.ShowHealthChangeAndApply(0.0f);
				pig.HideHealthBar();

            }
        }

        private IEnumerator HealArenaPropDelayed(ArenaProp prop, float amount, Vector3 pos, float delay)
        {
            yield return new WaitForSeconds(delay);

            // For props, the percentage is taken of the prop's MaxHealth, and a flat amount is
            // passed unchanged.
            prop.Heal(m_usePercentage ? prop.MaxHealth * amount : amount);
        }

        private IEnumerator HealFlockerTeamDelayed(FlockerTeam team, float amount, float delay)
        {
            yield return new WaitForSeconds(delay);

            if (m_usePercentage)
            {
                // Team health is clamped to m_maxGroupHealth in both modes; for example, 90 of 100
                // plus 20 ends at 100.
                team.Health = Mathf.Clamp(team.Health + team.m_maxGroupHealth * amount, 0.0f, team.m_maxGroupHealth);
            }
            else
            {
                team.Health = Mathf.Clamp(team.Health + amount, 0.0f, team.m_maxGroupHealth);
            }
        }
    }
}
