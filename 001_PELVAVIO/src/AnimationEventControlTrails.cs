/*
 * Turns TrailRenderer components in m_Trails on or off by setting their enabled flag. A trail is
 * selected by a string that is either a list index or an exact name, or all trails are set at once
 * through StartTrailAll and StopTrailAll. Start and stop share EnableTrail, which warns on empty
 * strings, bad indices and null slots.
 */
using System.Collections.Generic;
using UnityEngine;

//*************************************************************************

[DisallowMultipleComponent]
[AddComponentMenu("")]
public class AnimationEventControlTrails : AnimationEventBase
{
    [SerializeField]
    public List<TrailRenderer> m_Trails = new List<TrailRenderer>();

    //*************************************************************************

    public void StartTrail(string name)
    {
        this.EnableTrail(name, true);
    }

    public void StopTrail(string name)
    {
        this.EnableTrail(name, false);
    }

    private void EnableTrail(string name, bool isEnabled)
    {
        // Used only to label warnings.
        string method = (isEnabled) ? "StartTrail" : "StopTrail";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            // A digits-only string always selects by index.
            bool isNumber = int.TryParse(name, out index);

            if (isNumber)
            {
                if (index >= 0 && index < m_Trails.Count && m_Trails[index] != null)
                {
                    m_Trails[index].enabled = isEnabled;
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": Trails[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                // name given, search renderer with exactly that name
                for (int i = 0; i < m_Trails.Count; ++i)
                {
                    // The loop does not break on a match, so every entry with this exact name is
                    // switched.
                    if (m_Trails[i] != null && name == m_Trails[i].name)
                    {
                        m_Trails[i].enabled = isEnabled;
                    }
                    else
                    {
                        Debug.LogWarning(this.GetType() + " - " + method +
                            ": Trail '" + name + "' is missing!", this.gameObject);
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

    public void StartTrailAll()
    {
        // A null slot is logged and skipped, and the remaining trails are still enabled.
        for (int i = 0; i < m_Trails.Count; ++i)
        {
            if (m_Trails[i] != null)
            {
                m_Trails[i].enabled = true;
            }
            else
            {
                Debug.LogWarning(this.GetType() + " - StartTrailAll: Trails[" + i + "] is missing!",
                    this.gameObject);
            }
        }
    }

    public void StopTrailAll()
    {
        for (int i = 0; i < m_Trails.Count; ++i)
        {
            if (m_Trails[i] != null)
            {
                m_Trails[i].enabled = false;
            }
            else
            {
                Debug.LogWarning(this.GetType() + " - StopTrailAll: Trails[" + i + "] is missing!",
                    this.gameObject);
            }
        }
    }
}
