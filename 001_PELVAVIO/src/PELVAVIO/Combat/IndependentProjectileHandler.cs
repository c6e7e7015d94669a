/*
 * Flies an object to a world position with its CHMotionTween, calls an impact callback on arrival,
 * and fires optional Spawn, Start and Remove animator triggers. Init must run before Execute,
 * which otherwise does nothing.
 */
using System;
using System.Collections;
using UnityEngine;

namespace PELVAVIO.Combat
{
    [RequireComponent(typeof(CHMotionTween))]
    public class IndependentProjectileHandler : MonoBehaviour
    {
        private CHMotionTween m_tween;
        private Animator m_animator;

        private Coroutine m_motionCoroutine;

        public void Init()
        {
            m_tween = GetComponent<CHMotionTween>();
            m_animator = GetComponent<Animator>();
        }

        public void Execute(Vector3 destination, Action impact)
        {
            if (m_tween == null)
            {
                return;
            }

            // Both anchor transforms are cleared and the end is set as an offset from the current
            // position; for example, from (1,0,1) to (4,0,2) gives (3,0,1).
            m_tween.m_StartTransform = null;
            m_tween.m_EndTransform = null;
            m_tween.m_EndOffset = destination - transform.position;

            // A new Execute cancels the running motion, and that motion's impact callback is never
            // called.
            if (m_motionCoroutine != null)
            {
                StopCoroutine(m_motionCoroutine);
            }
            m_motionCoroutine = StartCoroutine(Motion(impact));
        }

        private IEnumerator Motion(Action finish)
        {
            if (m_animator != null)
            {
                m_animator.SetTrigger("Spawn");
                m_animator.SetTrigger("Start");
            }

            m_tween.Play();
            // Waits frame by frame until the tween stops, then runs the callback before the Remove
            // trigger.
            yield return new WaitWhile(() => { return m_tween.IsPlaying; });

            if (finish != null)
            {
                finish();
            }

            if (m_animator != null)
            {
                m_animator.SetTrigger("Remove");
            }

            m_motionCoroutine = null;
        }
    }
}
