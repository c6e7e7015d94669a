/*
 * Keeps a lingering zone effect on each character and arena prop while it is inside the prop's
 * area. Hit applies the effect once per object and remembers it, Leave removes it from objects
 * that were affected, and Cleanup removes it from all that remain. The effect itself comes from
 * subclasses overriding the four virtual Apply/Remove methods, which do nothing here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ZoneArenaPropEffect : EmptyArenaPropEffect
    {
        protected bool m_ignoreCreator;
        /// <summary>
        /// Objects that currently carry the effect; a repeated Hit on one of them applies nothing
        /// and records no target.
        /// </summary>
        protected List<BaseCharacterController> m_appliedCharacters;
        protected List<ArenaProp> m_appliedProps;

        public ZoneArenaPropEffect() : base()
        {}

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);
            // The damage value is treated as a percentage here, e.g. 25 becomes 0.25 for
            // subclasses.
            m_damage = m_damage / 100;
            m_appliedCharacters = new List<BaseCharacterController>();
            m_appliedProps = new List<ArenaProp>();
            // Set by the presence of the "IgnoreCreator" key alone; the creator is then skipped in
            // both Hit and Leave.
            m_ignoreCreator = prop.BalancingData.Parameters.ContainsKey("IgnoreCreator");
        }

        public override void Hit(GameObject character)
        {
            m_lastTargets.Clear();
            if (character == m_prop.Creator && m_ignoreCreator) return;

            BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
            if (controller != null && !m_appliedCharacters.Contains(controller))
            {
                m_lastTargets.Add(new ArenaPropEffectTarget(character, 0f, this.GetCollisionPoint(character, m_prop.transform.position)));
                ApplyEffect(controller);
                m_appliedCharacters.Add(controller);
            }

            ArenaProp arenaProp = character.GetComponent<ArenaProp>();
            // An object with both a controller and an ArenaProp gets both overloads applied and
            // appears twice in m_lastTargets.
            if (arenaProp != null && !m_appliedProps.Contains(arenaProp))
            {
                m_lastTargets.Add(new ArenaPropEffectTarget(character, 0f, this.GetCollisionPoint(character, m_prop.transform.position)));
                ApplyEffect(arenaProp);
                m_appliedProps.Add(arenaProp);
            }
        }
        public override void Leave(GameObject character)
        {
            if (character == m_prop.Creator && m_ignoreCreator) return;

            BaseCharacterController controller = character.GetComponent<BaseCharacterController>();
            // Only objects that were applied to are undone, so a Leave without an earlier Hit
            // changes nothing.
            if (controller != null && m_appliedCharacters.Contains(controller))
            {
                RemoveEffect(controller);
                m_appliedCharacters.Remove(controller);
            }

            ArenaProp arenaProp = character.GetComponent<ArenaProp>();
            if (arenaProp != null && m_appliedProps.Contains(arenaProp))
            {
                RemoveEffect(arenaProp);
                m_appliedProps.Remove(arenaProp);
            }
        }

        /// <summary>
        /// Undoes every remaining application before clearing the lists, so no object keeps the
        /// effect after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            foreach (BaseCharacterController controller in m_appliedCharacters)
            {
                RemoveEffect(controller);
            }
            m_appliedCharacters.Clear();
            foreach (ArenaProp prop in m_appliedProps)
            {
                RemoveEffect(prop);
            }
            m_appliedProps.Clear();
        }

        protected virtual void ApplyEffect(BaseCharacterController controller)
        {}
        protected virtual void RemoveEffect(BaseCharacterController controller)
        {}

        protected virtual void ApplyEffect(ArenaProp prop)
        {}
        protected virtual void RemoveEffect(ArenaProp prop)
        {}
    }
}
