/*
 * Property attribute storing the name of another property it is linked to.
 */
using UnityEngine;

public class ShowIfEnabledAttribute : PropertyAttribute
{
    public string m_LinkedProperty;

    public ShowIfEnabledAttribute(string linkedProperty)
    {
        m_LinkedProperty = linkedProperty;
    }
}
