/*
 * Keeps a duplicate-free list of ArenaProps registered through Link and Unlink, and fans each
 * AddLastingEffect call out to every linked prop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropEffectLink : MonoBehaviour
    {
        List<ArenaProp> m_linkedProps = new List<ArenaProp>();

        public void Link(ArenaProp prop)
        {
            if(m_linkedProps.Contains(prop))
            {
                return;
            }

            m_linkedProps.Add(prop);
        }

        public void Unlink(ArenaProp prop)
        {
            if (!m_linkedProps.Contains(prop))
            {
                return;
            }

            m_linkedProps.Remove(prop);
        }

        public void AddLastingEffect(string identifier, int duration, Action<ArenaProp> update, Action<ArenaProp> end, string lastingVFX)
        {
            foreach (ArenaProp prop in m_linkedProps)
            {
                // Each prop receives the same delegate instances and VFX name, with the fifth
                // argument fixed to false.
                prop.AddLastingEffect(identifier, duration, update, end, false, lastingVFX);
            }
        }
    }
}
