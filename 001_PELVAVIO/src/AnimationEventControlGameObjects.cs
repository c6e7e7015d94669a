/*
 * Activates, deactivates, destroys or unparents GameObjects from the inspector list m_GameObjects.
 * Each target is chosen by a string that is either an index into the list or an exact object name.
 * Every string method first rejects null or empty input with a warning, then tries int.TryParse. A
 * number selects one slot after a bounds and null check, and anything else walks the list and acts
 * on every entry with that name. ActivateAll and DeactivateAll take no string and touch each
 * non-null slot, warning for null ones.
 */
using System.Collections.Generic;
using UnityEngine;

//*************************************************************************

[AddComponentMenu("")]
[DisallowMultipleComponent]
public class AnimationEventControlGameObjects : AnimationEventBase
{
    /// <summary>
    /// Lookup table shared by all methods. A destroyed entry keeps its slot but compares equal to
    /// null, so later lookups treat it as missing.
    /// </summary>
    [SerializeField]
    public List<GameObject> m_GameObjects = new List<GameObject>();

    //*************************************************************************

    public void Activate(string name)
    {
        this.EnableGameObject(name, true);
    }

    public void Deactivate(string name)
    {
        this.EnableGameObject(name, false);
    }

    private void EnableGameObject(string name, bool isEnabled)
    {
        // Used only to label warnings with the public method that was called.
        string method = isEnabled ? "Activate" : "Deactivate";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            // Digits-only names always take the index path, so an object named "4" cannot be
            // matched by name.
            bool isNumber = int.TryParse(name, out index);
            if (isNumber)
            {
                if (index >= 0 && index < m_GameObjects.Count && m_GameObjects[index] != null)
                {
                    // SetActive changes only this object's own flag, so a child whose parent is
                    // inactive stays hidden in the hierarchy.
                    m_GameObjects[index].SetActive(isEnabled);
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": GameObjects[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                // name given, search game object with exactly that name
                for (int i = 0; i < m_GameObjects.Count; ++i)
                {
                    // There is no break, so every list entry with this exact name switches
                    // together.
                    if (m_GameObjects[i] != null && m_GameObjects[i].name == name)
                    {
                        m_GameObjects[i].SetActive(isEnabled);
                    }
                    else
                    {
                        Debug.LogWarning(this.GetType() + " - " + method +
                            ": GameObject '" + name + "' is missing!", this.gameObject);
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - " + method +
                ": Parameter string is empty!", this.gameObject);
        }
    }

    /// <summary>
    /// Slots are touched in list order; a null slot is logged and skipped rather than ending the
    /// loop.
    /// </summary>
    public void ActivateAll()
    {
        for (int i = 0; i < m_GameObjects.Count; ++i)
        {
            if (m_GameObjects[i] != null)
            {
                m_GameObjects[i].SetActive(true);
            }
            else
            {
                Debug.LogWarning(this.GetType() + " - ActivateAll: GameObjects[" + i + "] is missing!",
                    this.gameObject);
            }
        }
    }

    public void DeactivateAll()
    {
        for (int i = 0; i < m_GameObjects.Count; ++i)
        {
            if (m_GameObjects[i] != null)
            {
                m_GameObjects[i].SetActive(false);
            }
            else
            {
                Debug.LogWarning(this.GetType() + " - DeactiveAll: GameObjects[" + i + "] is missing!",
                    this.gameObject);
            }
        }
    }

    //*************************************************************************

    public void DestroyGameObject(string name)
    {
        // Labels the warnings; the lookup below follows the same index-or-name rules as
        // EnableGameObject.
        string method = "DestroyGameObject";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            bool isNumber = int.TryParse(name, out index);
            if (isNumber)
            {
                if (index >= 0 && index < m_GameObjects.Count && m_GameObjects[index] != null)
                {
                    // Unity destroys the object later in the current frame, and the slot is not
                    // removed. It stays in m_GameObjects as a reference that compares equal to
                    // null.
                    GameObject.Destroy(m_GameObjects[index]);
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": GameObjects[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                // name given, search game object with exactly that name
                for (int i = 0; i < m_GameObjects.Count; ++i)
                {
                    if (m_GameObjects[i] != null && m_GameObjects[i].name == name)
                    {
                        // Every matching entry is destroyed, and the list keeps the references,
                        // which then compare equal to null.
                        GameObject.Destroy(m_GameObjects[i]);
                    }
                    else
                    {
                        Debug.LogWarning(this.GetType() + " - " + method +
                            ": GameObject '" + name + "' is missing!", this.gameObject);
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - " + method +
                ": Parameter string is empty!", this.gameObject);
        }
    }

    public void DetachGameObject(string name)
    {
        string method = "DetachGameObject";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            bool isNumber = int.TryParse(name, out index);

            if (isNumber)
            {
                if (index >= 0 && index < m_GameObjects.Count && m_GameObjects[index] != null)
                {
                    // SetParent(null) moves the object to the scene root, and with the default
                    // worldPositionStays it keeps its world placement.
                    m_GameObjects[index].transform.SetParent(null);
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": GameObjects[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                // name given, search game object with exactly that name
                for (int i = 0; i < m_GameObjects.Count; ++i)
                {
                    if (m_GameObjects[i] != null && m_GameObjects[i].name == name)
                    {
                        // Detaches every entry with this name, not just the first.
                        m_GameObjects[i].transform.SetParent(null);
                    }
                    else
                    {
                        Debug.LogWarning(this.GetType() + " - " + method +
                            ": GameObject '" + name + "' is missing!", this.gameObject);
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - " + method +
                ": Parameter string is empty!", this.gameObject);
        }
    }
}
