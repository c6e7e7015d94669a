/*
 * Makes the prop act as a switch for other objects: each hit plays the "Triggered" animation and
 * acts on the objects that CoreGamePlayBase finds for the prop's optional parameters.
 * Trigger-controlled props are toggled, other props take a hit of 1, and pigs attack. Charges
 * limit how many hits trigger per turn; they refill at turn end unless the "blockchargerefill"
 * parameter is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class TriggerArenaPropEffect : EmptyArenaPropEffect
    {
        private int m_charges = 1;              // Total charges at start of the turn
        private int m_currentCharges = 1;       // Current charges

        public TriggerArenaPropEffect() : base()
        {}

        public override void Hit(GameObject character)
        {
            // Zero or fewer total charges means unlimited triggering; otherwise hits stop once
            // this turn's charges are used up.
            if (m_charges > 0 && m_currentCharges <= 0) return;

            m_currentCharges -= 1;
            m_prop.GetAnimator().SetTrigger("Triggered");

            List<GameObject> children = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetGameObjectWithOptionalParameter(m_prop.OptionalParameter, m_prop.gameObject);
            if (children.Count == 0) return;
            foreach (GameObject child in children)
            {
                ArenaProp prop = child.GetComponent<ArenaProp>();
                if (prop != null)
                {
                    ArenaPropControlledByTrigger aprop = child.GetComponent<ArenaPropControlledByTrigger>();
                    // A prop with ArenaPropControlledByTrigger is only toggled; any other prop is
                    // hit for 1 with this effect's attack element.
                    if (aprop) aprop.Toggle();
                    else prop.Hit(m_prop.gameObject, 1, m_attackElement, true, false, false);
                }
                else
                {
                    PigCharacterController pig = child.GetComponent<PigCharacterController>();
                    if (pig != null)
                    {
                        m_prop.StartCoroutine(pig.Attack(Vector3.zero, false, null));
                    }
                }
            }
        }
        public override void Leave(GameObject obj){}

        /// <summary>
        /// Clears the "Active" animator bool and refills charges unless refilling is blocked.
        /// </summary>
        public override void TurnEnd()
        {
            base.TurnEnd();
            m_prop.GetAnimator().SetBool("Active", false);
            ResetCharges(false);
        }

        public override void Init(ArenaProp prop, float damage, int level)
        {
            base.Init(prop, damage, level);

            this.InitializeCharges();
        }

        private void InitializeCharges()
        {
            string charges = m_prop.GetParameter("charges");

            if (!string.IsNullOrEmpty(charges))
            {
                // A value that fails to parse makes TryParse write 0, which the Hit check treats
                // as unlimited charges.
                int.TryParse(charges, out m_charges);
            }
            else
            {
                m_charges = 1;
            }

            // Forced, so the first refill ignores "blockchargerefill" and a blocked prop still
            // starts with its full charges.
            this.ResetCharges(true);
        }
        private void ResetCharges(bool forced)
        {
            if (!forced && !string.IsNullOrEmpty(m_prop.GetParameter("blockchargerefill")))
            {
                return;
            }

            m_currentCharges = m_charges;
        }
    }
}
