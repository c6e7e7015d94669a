// Stands in for the game engine: sound (AudioSource, AudioClip, AudioListener, UnityEngine.Audio mixers).
// Nothing is heard: a source plays for its clip's length (or until stopped, if it loops).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		private bool m_playing;
		private bool m_paused;
		private float m_playedTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float dopplerLevel { get; set; } = 1f;
		public AudioMixerGroup outputAudioMixerGroup { get; set; }

		public bool isPlaying
		{
			get
			{
				if (!m_playing || m_paused) return false;
				if (loop) return true;
				return clip != null && Time.time - m_playedTime < clip.length;
			}
		}

		public void Play()
		{
			m_playing = true;
			m_paused = false;
			m_playedTime = Time.time;
		}

		public void Stop()
		{
			m_playing = false;
			m_paused = false;
		}

		public void Pause()
		{
			if (!m_playing || m_paused) return;
			m_paused = true;
			m_playedTime -= Time.time;
		}

		public void UnPause()
		{
			if (!m_paused) return;
			m_paused = false;
			m_playedTime += Time.time;
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		private readonly Dictionary<string, float> m_values = new Dictionary<string, float>();

		/// <summary>
		/// Any name is accepted and stored, and true is returned; the engine returns false for a
		/// name the mixer does not expose.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			m_values[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return m_values.TryGetValue(name, out value); }
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; set; }
	}

	public class AudioMixerSnapshot : Object
	{
		public AudioMixer audioMixer { get; set; }

		/// <summary>
		/// Empty: no mixer value moves, unlike the engine, which blends the mixer toward the
		/// snapshot.
		/// </summary>
		public void TransitionTo(float timeToReach) { }
	}
}
