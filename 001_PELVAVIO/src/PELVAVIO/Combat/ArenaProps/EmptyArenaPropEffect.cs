/*
 * Provides the base arena prop effect, which does nothing on contact, turn end or attack, along
 * with shared helpers. Init stores the prop and reads the attack element and per-target damage
 * from the prop's balancing parameters. If ScaleDamage allows, it also scales all three damage
 * values through the prop. Subclasses override the hooks and fill the shared last-targets list,
 * which callers read through GetLastTargets. The parameter keys and the target record used by the
 * effects are defined here too.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    /// <summary>
    /// Keys that the effects look up in a prop's balancing Parameters.
    /// </summary>
    public class ArenaPropEffectConstant
    {
        public const string DAMAGE_RADIUS = "DamageRadius";
        public const string DURATION_DURATION = "DamageExpansionTime";
        public const string HEAL_RANGE = "HealRadius";
        public const string HEAL_DURATION = "HealExpansionTime";
        public const string PROP_DAMAGE = "PropDamage";
        public const string HITPOINTS = "HitPoints";
        public const string HEALTH = "Health";
        public const string BLOCK_RECHARGE = "blockchargerefill";
        public const string CHARGES = "charges";
        public const string SPAWN = "spawn";
        public const string REALTIME_BEHAVIOUR = "RealtimeBehaviour";
        public const string ACTIVATION_TAG = "ActivationTag";
        public const string ATTACK_ELEMENT = "AttackElement";
    }

    /// <summary>
    /// One object an effect reached, with the seconds until the effect lands and the contact point
    /// on the object.
    /// </summary>
    public class ArenaPropEffectTarget
    {
        public GameObject m_Object;
        public float m_Delay;
        public Vector3 m_CollisionPoint;

        public ArenaPropEffectTarget(GameObject obj, float delay, Vector3 hitPoint)
        {
            m_Object = obj;
            m_Delay = delay;
            m_CollisionPoint = hitPoint;
        }
    }


    /// <summary>
    /// Effect which is running on an arena prop.
    /// </summary>
    public class EmptyArenaPropEffect : IArenaPropEffect
    {
        protected float m_damage;
        protected float m_flockerDamage;
        protected float m_pigDamage;
        protected ArenaProp m_prop;
        protected List<ArenaPropEffectTarget> m_lastTargets;
        /// <summary>
        /// Stays true in this class because Attack ends immediately.
        /// </summary>
        protected bool m_attackFinished = true;
        protected string m_attackElement = string.Empty;

        public EmptyArenaPropEffect()
        {
        }

        public virtual void Hit(GameObject character)
        {
            // empty effect
        }

        public virtual void Stay(GameObject character)
        {
            // empty effect
        }

        public virtual void Leave(GameObject character)
        {
            // empty effect
        }

        public virtual void TurnEnd()
        {
            // empty effect
        }


        public virtual IEnumerator Attack()
        {
            yield break;
        }

        public bool IsAttackFinished()
        {
            return m_attackFinished;
        }

        /// <summary>
        /// Returns if the damage value should be scaled by arena prop damage and pig or flocker attack. If true,
        /// the base hit point damage will be applied to the damage. If false, the pure value will be used
        /// </summary>
        public virtual bool ScaleDamage()
        {
            return true;
        }

        public virtual bool IsBlocking()
        {
            return false;
        }

        public virtual void Init(ArenaProp prop, float damage, int level)
        {
            m_prop = prop;
            m_damage = damage;
            // A missing AttackElement yields an empty string rather than null.
            if (!m_prop.BalancingData.Parameters.TryGetValue(ArenaPropEffectConstant.ATTACK_ELEMENT, out m_attackElement))
            {
                m_attackElement = string.Empty;
            }
            string floatString;
            // FlockerDamage and PigDamage fall back to the base damage when they are missing or
            // not a number; for example, a PigDamage of abc makes m_pigDamage equal to damage.
            if (!m_prop.BalancingData.Parameters.TryGetValue("FlockerDamage", out floatString) || !float.TryParse(floatString,out m_flockerDamage))
            {
                m_flockerDamage = m_damage;
            }
            if (!m_prop.BalancingData.Parameters.TryGetValue("PigDamage", out floatString) || !float.TryParse(floatString, out m_pigDamage))
            {
                m_pigDamage = m_damage;
            }
            // A fresh list is created on each Init, and most Hit overrides clear and refill it.
            m_lastTargets = new List<ArenaPropEffectTarget>();

            // ScaleDamage is virtual, so a subclass that overrides it to return false keeps the
            // raw balancing values.
            if (ScaleDamage())
            {
                m_damage = m_prop.GetScaledDamage(m_damage);
                m_flockerDamage = m_prop.GetScaledDamage(m_flockerDamage);
                m_pigDamage = m_prop.GetScaledDamage(m_pigDamage);
            }
        }

        public virtual void Cleanup()
        {
            // empty effect
        }

        public virtual List<ArenaPropEffectTarget> GetLastTargets()
        {
            // Returns the list itself, so callers see later changes, and the next Hit clears what
            // they hold.
            return m_lastTargets;
        }

        protected Vector3 GetCollisionPoint(GameObject target, Vector3 origin)
        {
            // Looks for a capsule on the target, then on its children, then on its parents;
            // without one, the target's position is used.
            CapsuleCollider collider = target.GetComponent<CapsuleCollider>();
            if (collider == null)
            {
                collider = target.GetComponentInChildren<CapsuleCollider>();
            }
            if (collider == null)
            {
                collider = target.GetComponentInParent<CapsuleCollider>();
            }
            if (collider == null)
            {
                return target.transform.position;
            }            
            // Moves from the target's pivot toward origin by the capsule radius, then up by half
            // its height. For example, a target at (0,0,0) with origin (10,0,0), radius 0.5 and
            // height 2 gives (0.5,1,0).
            Vector3 collisionPoint = target.transform.position + (origin - target.transform.position).normalized * collider.radius;
            collisionPoint.y += collider.height * 0.5f;
            return collisionPoint;
        }

        protected void TryPlayLinkedSound()
        {
            LinkedAudio linked = m_prop.GetComponent<LinkedAudio>();
            if (linked != null && linked.m_Audio != null)
            {
                // Plays the linked clip through the audio manager, using the clip's asset name.
                DIContainer.GetAudioManager().PlayFromAsset(linked.m_Audio.name, 0.0f);
            }
        }
    }
}
