/*
 * Serializable pairing of a bird type string with a Unity Color.
 */
using System;
using UnityEngine;

[Serializable]
public class BirdTypeColorMapping
{
    public string m_BirdType;
    public Color m_Color;
}
