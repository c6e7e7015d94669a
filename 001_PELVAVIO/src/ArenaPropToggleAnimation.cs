/*
 * Sets animator bools on an ArenaProp according to whether it is occupied. Awake subscribes
 * CheckOccupied to OnHit and OnLeave. Each call writes every ToggleSetup's bool, using its flag
 * while the prop is occupied and the inverted flag otherwise.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ToggleSetup
{
    /// <summary>
    /// Name of an Animator bool parameter; flag is the value it takes while the prop is occupied.
    /// </summary>
    public string toggle;
    public bool flag;
}

public class ArenaPropToggleAnimation : MonoBehaviour
{
    [SerializeField]
    private List<ToggleSetup> m_triggerList;

    private ArenaProp m_prop;
    private Animator m_animator;

    [HideInInspector]
    public ToggleEvents m_triggerEventMask;


    void Awake()
    {
        m_prop = gameObject.GetComponent<ArenaProp>();

        if (m_prop != null)
        {
            // Occupied is the only supported mode; any other value only logs an error and
            // subscribes nothing.
            if (m_triggerEventMask == ToggleEvents.Occupied)
            {
                m_prop.OnHit -= CheckOccupied;
                m_prop.OnHit += CheckOccupied;
                m_prop.OnLeave -= CheckOccupied;
                m_prop.OnLeave += CheckOccupied;
            }
            else
            {
                Debug.LogError("Undefined Enum " + m_triggerEventMask);
            }
        }

        m_animator = gameObject.GetComponent<Animator>();
    }

    private void SetToggle(List<ToggleSetup> toggleList, bool revert)
    {
        foreach (ToggleSetup element in toggleList)
        {
            // Example: with flag true and the prop not occupied, revert is true, so the bool is
            // set to false.
            m_animator.SetBool(element.toggle, revert ? !element.flag : element.flag);
        }
    }

    /// <summary>
    /// Matches the Vector3 signature of the prop's events and ignores the vector.
    /// </summary>
    public void CheckOccupied(Vector3 vector)
    {
        CheckOccupied();
    }

    public void CheckOccupied()
    {
        SetToggle(m_triggerList, !m_prop.IsArenaPropOccupied());
    }

    public void OnDestroy()
    {
        // Removing a handler that was never added does nothing, so listing all five events has no
        // effect on the ones not subscribed.
        if (m_prop != null)
        {
            m_prop.OnCollision -= CheckOccupied;
            m_prop.OnHit -= CheckOccupied;
            m_prop.OnStay -= CheckOccupied;
            m_prop.OnLeave -= CheckOccupied;
            m_prop.OnDestruction -= CheckOccupied;
        }
    }
}
