/*
 * Drives the Animator's "DamageState" integer from the ArenaProp's health. A coroutine waits for
 * balancing data, reads the maximum hit points, then subscribes to HealthChanged.
 */
using System.Collections;
using UnityEngine;

public class ArenaPropDamageStates : MonoBehaviour
{
    [SerializeField]
    private int m_destructionStates;

    Animator m_animator;

    ArenaProp m_arenaProp;
    float m_maxHealth;

	private void Awake()
    {
        m_animator = gameObject.GetComponent<Animator>();
        m_arenaProp = gameObject.GetComponent<ArenaProp>();

        if (m_arenaProp != null)
        {
            StartCoroutine(DelayedInitArenaProp());
        }
    }

    public IEnumerator DelayedInitArenaProp()
    {
        // Polls once per frame until balancing exists, and the loop always yields at least once.
        do { yield return null; } while (m_arenaProp.GetBalancing() == null);

        m_arenaProp.HealthChanged += OnHealthChanged;
        // Falls back to 1 when no "HitPoints" entry exists.
        m_maxHealth = 1;

        foreach(var health in m_arenaProp.GetBalancing().RecieveHitEffects)
        {
            if (health.Key.Equals("HitPoints"))
            {
                m_maxHealth = health.Value;
                break;
            }
        }
    }

    public void OnHealthChanged(float currentHealth)
    {
        // For example, with max 100, health 25 and 3 states, the result is 0.75 * 4 = 3.
        float damgeState = 1f - (currentHealth / m_maxHealth);
        m_animator.SetInteger("DamageState", (int)(damgeState * (m_destructionStates +1)));
    }
}
