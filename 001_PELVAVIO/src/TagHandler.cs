/*
 * Stores lower-cased string tags on an object and answers case-insensitive membership queries;
 * AddTag skips tags already present.
 */
using System.Collections.Generic;
using UnityEngine;

public class TagHandler : MonoBehaviour
{
    [SerializeField]
    private List<string> m_tags;

    /// <summary>
    /// Lower-casing the inspector tags once here lets HasTag compare them directly with the
    /// lower-cased query.
    /// </summary>
    private void Awake()
    {
        for (int i = 0; i < m_tags.Count; i++) {
            m_tags[i] = m_tags[i].ToLower();
        } 
    }

    public bool HasTag(string tag)
    {
        return m_tags.Contains(tag.ToLower());
    }

    public bool HasAtLeastOneTag(List<string> tags)
    {
        foreach (var tag in tags)
        {
            if (HasTag(tag))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty list gives true here, while HasAtLeastOneTag gives false.
    /// </summary>
    public bool HasAllTags(List<string> tags)
    {
        foreach (var tag in tags)
        {
            if (!HasTag(tag))
            {
                return false;
            }
        }
        return true;
    }

    public void AddTag(string tag)
    {
        tag = tag.ToLower();
        if (m_tags.Contains(tag))
        {
            return;
        }
        m_tags.Add(tag);
    }
}
