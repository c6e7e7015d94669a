/*
 * Serializable data holder whose fields show in the Inspector, except m_currentTime, which is
 * hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class OneShotInstance
{
	public string m_asset;
	public float m_minRepeat;
	public float m_maxRepeat;
	public UnityEngine.GameObject m_source;
	public float m_volume;
	[HideInInspector]
	public float m_currentTime;
}
