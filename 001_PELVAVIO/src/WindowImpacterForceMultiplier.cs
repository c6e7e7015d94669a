/*
 * Supplies a per-object force multiplier for WindowImpacter, returning zero while the component is
 * disabled.
 */
using UnityEngine;

public class WindowImpacterForceMultiplier : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_forceMultiplier = Vector3.zero;

    public Vector3 GetForceMultiplier()
    {
        return enabled ? m_forceMultiplier : Vector3.zero;
    }
}
