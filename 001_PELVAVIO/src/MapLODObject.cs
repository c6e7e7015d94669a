/*
 * Serializable data pairing a GameObject with a normalized deactivation time and inverted flag.
 */
using System;
using UnityEngine;

[Serializable]
public class MapLODObject
{
    public GameObject m_Object = null;
    public float m_NormalizedDeactivationTime;
    public bool m_Inverted = false;
}
