/*
 * Counts down a turn-based effect on one ArenaProp. Each Update call spends one turn: it runs the
 * update delegate while turns remain, and on the turn that reaches zero it runs the end delegate
 * and removes any spawned visual effect. Update returns true only when the effect has finished.
 * The optional visual effect is requested through the prop's VFX trigger group at construction and
 * captured by a callback.
 */
using UnityEngine;
using PELVAVIO.Combat.ArenaProps;
using System.Collections.Generic;
using System;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropLastingEffect
    {
        private ArenaProp m_prop;
        private string m_identifier;
        private int m_durationInTurns = 1;

        private int m_currentDuration;
        private Action<ArenaProp> m_updateAction;
        private Action<ArenaProp> m_endAction;

        private GameObject m_visualEffect;

        public ArenaPropLastingEffect(ArenaProp prop, string identifier, int duration, Action<ArenaProp> update, Action<ArenaProp> end, string lastingVFX = "")
        {
            m_prop = prop;
            m_identifier = identifier;
            m_durationInTurns = duration;
            m_currentDuration = m_durationInTurns;
            m_updateAction = update;
            m_endAction = end;

            CreateVisualEffect(lastingVFX);
        }

        public string Identifier
        {
            get { return m_identifier; }
        }

        public bool Update()
        {
            // The decrement comes first, so duration 3 gives two update calls and then the end
            // call on the third Update, while a duration of 0 or 1 ends on the first call.
            m_currentDuration--;
            if (m_currentDuration > 0)
            {
                if (m_updateAction != null)
                {
                    m_updateAction(m_prop);
                }

                return false;
            }
            else
            {
                if (m_endAction != null)
                {
                    m_endAction(m_prop);
                }

                RemoveVisualEffect();

                return true;
            }
        }

        private void CreateVisualEffect(string vfxName)
        {
            if (string.IsNullOrEmpty(vfxName))
            {
                return;
            }

            // m_visualEffect is set only when the trigger group invokes this callback, and until
            // then RemoveVisualEffect does nothing.
            VisualEffectPlayData vfxData = new VisualEffectPlayData(m_prop.gameObject, new List<GameObject>(),
                delegate(GameObject obj) { m_visualEffect = obj; });

            m_prop.VFXTriggerGroup.AddEffect("lasting", vfxName);
            m_prop.VFXTriggerGroup.Trigger("lasting", vfxData, VFXTrigger.LastingEffect, String.Empty, 0f, false);
        }

        private void RemoveVisualEffect()
        {
            if (m_visualEffect == null)
            {
                return;
            }

            Animator animator = m_visualEffect.GetComponent<Animator>();
            if (animator != null)
            {
                // An animated effect is told to play its "Remove" transition instead of being
                // destroyed here.
                animator.SetTrigger("Remove");
            }
            else
            {
                UnityEngine.Object.Destroy(m_visualEffect);
            }
        }
    }
}
