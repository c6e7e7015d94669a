/*
 * Lets a tile pass on animator triggers and remove itself. It plays a "Remove" animation when its
 * Animator has a parameter by that name and destroys its GameObject otherwise.
 */
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
    public class ArenaPropTile : MonoBehaviour
    {
        private Animator m_animator;
        private bool m_hasRemoveAnimation;

        private void Awake()
        {
            m_animator = GetComponent<Animator>();
            m_hasRemoveAnimation = false;
            
            if (m_animator != null)
            {
                var parameters = m_animator.parameters;
                for (int i = 0; i < parameters.Length; i++)
                {
                    // Checked once here so Destroy need not scan the parameters on each call.
                    if (parameters[i].name.Equals("Remove"))
                    {
                        m_hasRemoveAnimation = true;
                        break;
                    }
                }
            }
        }

        public void SetAnimatorTrigger(string trigger)
        {
            if (m_animator == null)
                return;
            m_animator.SetTrigger(trigger);
        }

        public void Destroy()
        {
            // Detaching first takes the tile out of its former parent's hierarchy during removal.
            transform.SetParent(null);
            if (m_hasRemoveAnimation)
            {
                m_animator.SetTrigger("Remove");
            }
            else
            {
                // Passing a GameObject resolves to Unity's Object.Destroy, not to this
                // parameterless method.
                Destroy(gameObject);
            }
        }
    }
}
