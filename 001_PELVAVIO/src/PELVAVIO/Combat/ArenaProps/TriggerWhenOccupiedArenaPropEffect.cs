using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class TriggerWhenOccupiedArenaPropEffect : EmptyArenaPropEffect
    {
        private bool m_occupied = false;
        private float m_triggerDelay = 0.2f;
        private bool m_coroutineRunning = false;

        public TriggerWhenOccupiedArenaPropEffect() : base()
        { }

        public override void Hit(GameObject character)
        {
            // Only one delayed check runs at a time; hits arriving during the delay are dropped,
            // and the later check reads the occupancy as it is then.
            if (!this.m_coroutineRunning)
            {
                MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().StartCoroutine(this.TriggerPropsWithDelay());
            }
        }

        // Wait for a bit to give time to move the flocker out-of-the way, so we do not jump from activated to deactivated after the flocker's movement animation is played (second part only).
        private IEnumerator TriggerPropsWithDelay()
        {
            this.m_coroutineRunning = true;
            yield return new WaitForSeconds(m_triggerDelay);

            //Check to see if state continues the same since last time, it not then children should not be triggered to avoid a state flip-flop
            bool newOccupied = m_prop.IsArenaPropOccupied();
            // Children are only toggled when occupancy actually changed, so an enter followed by a
            // leave within the delay toggles nothing.
            if (newOccupied == this.m_occupied)
            {
                this.m_coroutineRunning = false;
                yield break;
            }
            this.m_occupied = newOccupied;

            m_prop.GetAnimator().SetTrigger("Triggered");

            List<GameObject> children = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetGameObjectWithOptionalParameter(m_prop.OptionalParameter, m_prop.gameObject);
            if (children.Count == 0)
            {
                this.m_coroutineRunning = false;
                yield break;
            }
            foreach (GameObject child in children)
            {
                ArenaProp prop = child.GetComponent<ArenaProp>();
                if (prop != null)
                {
                    ArenaPropControlledByTrigger aprop = child.GetComponent<ArenaPropControlledByTrigger>();
                    if (aprop) aprop.Toggle();
                    else prop.Hit(m_prop.gameObject, 1, this.m_attackElement, true, false, false);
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

            this.m_coroutineRunning = false;
        }

        public override void Leave(GameObject obj)
        {
            // Leaving runs the same delayed occupancy check as entering.
            this.Hit(obj);
        }
    }
}
