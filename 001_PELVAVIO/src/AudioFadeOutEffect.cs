/*
 * Lowers an AudioSource's volume by m_delta per second each frame down to zero; IsDone is true
 * once silent or when there is no source.
 */
using System;
using UnityEngine;

public class AudioFadeOutEffect : MonoBehaviour
{
	public AudioSource m_source;
	public float m_fadeTime;
	public float m_delta;

	public void Update()
	{
		if (m_source == null)
		{
			return;
		}

		m_source.volume -= Time.deltaTime * m_delta;
		// Clamping at zero lets the exact check in IsDone succeed.
		if (m_source.volume < 0f)
		{
			m_source.volume = 0f;
		}
	}

	public bool IsDone()
	{
		if (m_source == null || Math.Abs(m_source.volume) == 0f)
		{
			return true;
		}

		return false;
	}
}
