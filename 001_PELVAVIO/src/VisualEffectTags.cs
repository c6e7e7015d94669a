/*
 * ScriptableObject holding a list of tag strings: AddTag skips duplicates, RemoveTag drops an
 * existing tag, and GetTag reads by position.
 */
using UnityEngine;
using System.Collections.Generic;

//*************************************************************************

public class VisualEffectTags : ScriptableObject
{
    [SerializeField]
    private List<string> m_tags = new List<string>();

    public VisualEffectTags()
    {
    }

    //*************************************************************************

    public List<string> Tags {
        get {
            return m_tags;
        }
        // The setter replaces the list as given, so it can bring in duplicates that AddTag would
        // refuse.
        set {
            m_tags = value;
        }
    }

    public void AddTag(string tag)
    {
        if (m_tags.Contains(tag))
        {
            return;
        }

        m_tags.Add(tag);
    }

    public void RemoveTag(string tag)
    {
        if (m_tags.Contains(tag) == false)
        {
            return;
        }

        m_tags.Remove(tag);
    }

    public string GetTag(int id)
    {
        if (id < 0 || id >= m_tags.Count)
        {
            // Out-of-range ids return an empty string rather than throwing.
            return string.Empty;
        }

        return m_tags[id];
    }
}
