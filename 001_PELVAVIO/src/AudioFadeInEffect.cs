/*
 * Raises an AudioSource's volume by m_delta per second each frame up to m_targetVolume; the first
 * Update only zeroes it. IsDone is true at the target or when there is no source.
 */
using System;
using UnityEngine;

public class AudioFadeInEffect : MonoBehaviour
{
	public AudioSource m_source;
	public float m_fadeTime;
	public float m_delta;
	public float m_targetVolume;

	bool m_initial = true;

	public void Update()
	{
		if (m_initial)
		{
			m_source.volume = 0f;
			m_initial = false;
			return;
		}

		if (m_source == null)
		{
			return;
		}

		m_source.volume += Time.deltaTime * m_delta;
		// Clamping lands exactly on the target, so the equality check in IsDone can succeed.
		if (m_source.volume > m_targetVolume)
		{
			m_source.volume = m_targetVolume;
		}
	}

	public bool IsDone()
	{
		if (m_source == null || Math.Abs(m_source.volume) == m_targetVolume)
		{
			return true;
		}

		return false;
	}
}
