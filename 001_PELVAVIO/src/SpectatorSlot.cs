/*
 * Holds at most one spectator: AddSpectator parents it here with a reset transform and starts its
 * Spawn jump, and RemoveSpectator only clears the reference, leaving the object untouched.
 */
using UnityEngine;

/// <summary>
/// A single spot where spectators can be inserted into.
/// </summary>
public class SpectatorSlot: MonoBehaviour
{
    [HideInInspector]
    public Spectator m_spectatorChild;

    public void AddSpectator(Spectator spec)
    {
        if(spec == null)
        {
            Debug.LogError("spectator script is null");
            return;
        }

        m_spectatorChild = spec;

        m_spectatorChild.transform.parent = transform;
        m_spectatorChild.transform.localPosition = Vector3.zero;
        m_spectatorChild.transform.localEulerAngles = Vector3.zero;
        m_spectatorChild.transform.localScale = Vector3.one;
        // The jump coroutine runs on the slot, not the spectator.
        StartCoroutine(m_spectatorChild.MoveToDefaultPositions("Spawn"));
    }

    public void RemoveSpectator()
    {
        m_spectatorChild = null;
    }

    public bool IsSlotFree()
    {
        return m_spectatorChild == null;
    }
}
