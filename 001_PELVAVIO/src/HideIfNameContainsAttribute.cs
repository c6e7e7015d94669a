/*
 * Property attribute holding a substring, stored exactly as passed to its constructor.
 */
using UnityEngine;

public class HideIfNameContainsAttribute : PropertyAttribute
{
    public string m_ContainedString;

    public HideIfNameContainsAttribute(string contained)
    {
        m_ContainedString = contained;
    }
}
