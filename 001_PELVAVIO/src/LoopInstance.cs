/*
 * Serializable settings for one looping sound; m_loopID is filled when Soundscape starts it.
 */
using System;
using UnityEngine;


[Serializable]
public class LoopInstance
{
    public GameObject m_asset;
    public GameObject m_source;
    public float m_volume;

	[HideInInspector]
    public int m_loopID;
}
