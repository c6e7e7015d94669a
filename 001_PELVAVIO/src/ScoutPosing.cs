/*
 * Plays a "Pose" trigger on a randomly chosen animator at random intervals while the object is
 * enabled. OnEnable restarts the loop coroutine and OnDisable stops it, so at most one loop runs
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoutPosing : MonoBehaviour 
{
    /// <summary>
    /// Wait range in seconds between poses: x is the minimum and y the maximum.
    /// </summary>
    [SerializeField]
    Vector2 m_randomBounds;
    [SerializeField]
    Animator[] m_animators;

    GameObject m_gameObject;
    Coroutine m_activeCallRandom = null;

	// Use this for initialization
	void Start () 
    {
        m_gameObject = gameObject;
	}

    void OnEnable()
    {
        if (m_activeCallRandom != null)
        {
            StopCoroutine(m_activeCallRandom);
            m_activeCallRandom = null;
        }

        m_activeCallRandom = StartCoroutine(CallRandom());
    }

    void OnDisable()
    {
        if(m_activeCallRandom != null)
        {
            StopCoroutine(m_activeCallRandom);
            m_activeCallRandom = null;
        }
    }
	
    IEnumerator CallRandom()
    {
        while(true)
        {
            yield return new WaitForSeconds(UnityEngine.Random.RandomRange(m_randomBounds.x, m_randomBounds.y));

            // The loop also ends itself once the cached object is gone or inactive in the
            // hierarchy.
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
            {
                yield break;
            }

            // With no animators the loop keeps waiting and triggers nothing.
            if (m_animators.Length > 0)
            {
                // The integer Range excludes its upper bound, so any index from 0 to Length - 1
                // can be chosen.
                m_animators[UnityEngine.Random.Range(0, m_animators.Length)].SetTrigger("Pose");
            }
        }
    }
}
