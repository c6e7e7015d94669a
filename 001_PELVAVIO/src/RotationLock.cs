/*
 * Holds this object's rotation, world or local, at the value captured when Lock(true) is called.
 * LateUpdate reapplies it after the other scripts have changed the rotation in Update.
 */
using UnityEngine;

public class RotationLock : MonoBehaviour
{
    public bool IsLocked
    {
        get; private set;
    }

    [SerializeField]
    private bool m_UseLocalRotation;

    [SerializeField]
    private bool m_LockOnAwake = true;

    private Vector3 m_lockedRotation;


    private void Awake()
    {
        Lock(m_LockOnAwake);
    }

    private void LateUpdate()
    {
        if (!IsLocked)
        {
            return;
        }

        if (m_UseLocalRotation)
        {
            transform.localEulerAngles = m_lockedRotation;
        }
        else
        {
            transform.eulerAngles = m_lockedRotation;
        }
    }

    public void Lock(bool locked)
    {
        IsLocked = locked;
        // Disabling the component when unlocked stops LateUpdate from running at all.
        enabled = locked;

        if (locked)
        {
            m_lockedRotation = m_UseLocalRotation ? transform.localEulerAngles : transform.eulerAngles;
        }
    }
}
