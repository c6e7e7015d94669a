using PELVAVIO.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Arena prop effect which can be used when the prop damage is 100% of its value and the damage comes from a collider or trigger
    /// The damage of the arena prop hits all flockers or pigs which collide with it.
    /// </summary>
    public class DealDamageOnContactArenaPropEffect : EmptyArenaPropEffect
    {
        public DealDamageOnContactArenaPropEffect()
        {
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            m_prop.ArenaPropDamage = 1.0f;
        }

        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();
            if(character == null)
            {
                Debug.LogError("character is null - return");
                return;
            }

            // The target is recorded before any type check, so it is reported even when nothing is
            // damaged.
            m_lastTargets.Add(new ArenaPropEffectTarget(character, 0.0f, GetCollisionPoint(character, m_prop.transform.position)));
            BaseCharacterController cont = character.GetComponent<BaseCharacterController>();
            if (cont != null)
            {
                if (cont is PigCharacterController)
                {
                    cont.GetHit(null, m_pigDamage, character.transform.position);
                }
                else if(cont is FlockerCharacterController)
                {
                    cont.PlayGetHit();
                    // The touched flocker's own team takes the damage.
                    MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetTeamForFlocker(cont as FlockerCharacterController).Hit(m_flockerDamage, false);
                }
            }
            else
            {
                ArenaProp prop = character.GetComponent<ArenaProp>();
                if (prop != null && !prop.Invulnerable)
                {
                    // A vulnerable prop loses its prop damage, which Init sets to 1, and is then
                    // hit again below with pig damage.
                    prop.ReduceHealth(m_prop.ArenaPropDamage);
                }
                else
                {
                    // Spectators are only checked when the object is not a vulnerable prop.
                    Spectator spectator = character.GetComponent<Spectator>();
                    if (spectator != null)
                    {
                        spectator.Hit(null);
                    }
                }
            }

            ArenaProp arenaProp = character.GetComponent<ArenaProp>();
            if(arenaProp != null)
            {
                arenaProp.Hit(m_prop.gameObject, m_pigDamage, m_attackElement);
            }
        }
    }
}
