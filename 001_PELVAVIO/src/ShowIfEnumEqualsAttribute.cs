/*
 * Property attribute pairing a linked property name with enum value names. The params array is
 * copied into a new list, which is empty when no values are given.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShowIfEnumEqualsAttribute : PropertyAttribute
{
    public string m_LinkedProperty;
    public List<string> m_EnumValues;

    public ShowIfEnumEqualsAttribute(string linkedProperty, params string[] enumValues)
    {
        m_LinkedProperty = linkedProperty;
        m_EnumValues = new List<string>(enumValues);
    }
}
