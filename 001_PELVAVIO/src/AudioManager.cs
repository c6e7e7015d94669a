using UnityEngine;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Manages all audio in game using created AudioSource instances so we have a variety of control. 
/// Also takes care of pausing/resumimg game audio.
/// </summary>
public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// All active sounds.
	/// </summary>
	private List<AudioSource> m_shouldLoopAudioSources;
	/// <summary>
	/// One-shot sources; CleanupAudioSources destroys their GameObjects once they stop playing.
	/// </summary>
	private List<AudioSource> m_oneshotSources;
	/// <summary>
	/// Two music sources, both on this GameObject; AssignNewMainAudioSource alternates between them
	/// and slot 1 is the layered track in dual mode.
	/// </summary>
	private readonly AudioSource[] m_musicAudioSources = new AudioSource[2];

	private float m_sfxVolume = 1f;
	private float m_musicVolume = 1f;

	/// <summary>
	/// Seconds between cleanup passes over finished sources.
	/// </summary>
	private float m_sourceCleanupTick = 1f;
	private float m_sourceCleanupTickCurrent;
	private bool m_loopingPaused;
	private bool m_oneshotPaused;

	/// <summary>
	/// Audio Library Reference
	/// </summary>
	private AudioAssetManager m_audioAssetManager;

	public AudioAssetReferences m_assetReference;

	/// <summary>
	/// Cached reference to the main camera.
	/// </summary>
	/// <value>Main camera.</value>
	private Camera m_mainCamera;

    private bool m_sfxMuted;
    private bool m_musicMuted;

    [Header("Music")]

    [SerializeField]
    private AudioMixerGroup m_musicMaster;

    [SerializeField]
    private AudioMixerGroup m_musicTrack1;

    [SerializeField]
    private AudioMixerGroup m_musicTrack2;

    [SerializeField]
    private float m_crossfadeDurationInSec;

    // little flip-flop tracker for a/b source
    private bool m_musicTrack1IsUsed = false;

    [Header("Sounds")]

    [SerializeField]
    private AudioMixerGroup m_soundMaster;

    private Transform m_audioListenerRoot;

    /// <summary>
    /// Default loader resolves clips and source prefabs through the DI container;
    /// SetAssetLoadingFunction replaces it, and GetAudioClip casts the result to AudioClip.
    /// </summary>
    public System.Func<string, UnityEngine.Object> m_AssetLoadingFunction = (string path) =>
    {
        return DIContainer.GetAudioAssetProvider().GetObject(path);
    };

    List<AudioFadeInEffect> m_fadeInEffects = new List<AudioFadeInEffect>();
	List<AudioFadeOutEffect> m_fadeOutEffects = new List<AudioFadeOutEffect>();

	private bool m_findNewRoot = true;
    public bool m_useDualMusic;

    

    /// <summary>
    /// Sources are created before the asset-reference check, so music and pause calls still find
    /// both music sources if that check returns early.
    /// </summary>
    private void Awake()
	{
		m_sourceCleanupTickCurrent = m_sourceCleanupTick;

        CreateAudioSources();

		var listener = GetComponent<AudioListener>();
		if (listener == null)
		{
			gameObject.AddComponent<AudioListener>();
		}

		//Create an Instance of the AudioAssetManager
		if (m_assetReference)
		{
			// Without an asset reference, LoadAudioSettings is skipped and both mute flags stay
			// false.
			m_audioAssetManager = gameObject.AddComponent<AudioAssetManager>();
			m_audioAssetManager.Initialize(m_assetReference);
		}
		else
		{
			DebugLog.Error(GetType(), "Could not find the audio asset reference! Please ensure it is linked to from the AudioManager script!");
			return;
		}

		LoadAudioSettings();
	}

	private void Start()
	{
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<AudioManager>(this);

		// Only a root object can be marked DontDestroyOnLoad, so a parented manager is not kept
		// across scene loads.
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	private void LoadAudioSettings()
	{
		// A missing key reads as 0, so a first run starts with music and effects unmuted.
		m_musicMuted = Convert.ToBoolean(PlayerPrefs.GetInt("MusicMuted"));
		m_sfxMuted = Convert.ToBoolean(PlayerPrefs.GetInt("SFXMuted"));
	}

	public void SaveAudioSettings()
	{
		PlayerPrefs.SetInt("MusicMuted", Convert.ToInt32(m_musicMuted));
		PlayerPrefs.SetInt("SFXMuted", Convert.ToInt32(m_sfxMuted));
		PlayerPrefs.Save();
	}

	private void OnDisable()
	{
		DebugLog.Error("Audio manager was disabled");
	}

	/// <summary>
	/// Sets the AudioClip loading function to load AudioClips from custom sources. (Load from AssetBundle instead of Load from Res)
	/// </summary>
	/// <param name="assetLoadingFunction"></param>
	public void SetAssetLoadingFunction(Func<string, UnityEngine.Object> assetLoadingFunction)
	{
		m_AssetLoadingFunction = assetLoadingFunction;
	}

	/// <summary>
	/// Set the volume of the SFX Group, this does not include the fading system which only works on the predefined soundasset
	/// received by the audio library
	/// </summary>
	/// <param name="volume"></param>
	public void SetSfxVolume(float volume)
	{
		if (m_soundMaster != null)
		{
			m_soundMaster.audioMixer.SetFloat("SoundVolume", GetUnnormalizedVolumeDb(volume));
		}
	}
	/// <summary>
	/// Set the volume of the Music Group, this does not include the monitoring system which only works on the predefined soundasset
	/// received by the audio library
	/// </summary>
	/// <param name="volume"></param>
	public void SetMusicVolume(float volume)
	{
		if (m_musicMaster != null)
		{
			m_musicMaster.audioMixer.SetFloat("MusicVolume", GetUnnormalizedVolumeDb(volume));
		}
	}

	/// <summary>
	/// converts a normalized value linearly to a db value
	/// normalized [0, 1] => real output db [-30, 0]
	/// </summary>
	private float GetUnnormalizedVolumeDb(float volume)
	{
		// Linear in dB, not perceptual: 0 gives -30 dB, 0.5 gives -15 dB, 1 gives 0 dB.
		return -30 + volume * 30;
	}

	private void FixedUpdate()
	{
		UpdateLoopedSources();
		UpdatePosition();

		// Leftover time is carried into the next period, so a frame that overshoots does not push
		// later cleanups back.
		m_sourceCleanupTickCurrent = m_sourceCleanupTickCurrent - Time.deltaTime;
		if (m_sourceCleanupTickCurrent <= 0f)
		{
			CleanupAudioSources();
			m_sourceCleanupTickCurrent = m_sourceCleanupTickCurrent + m_sourceCleanupTick;
		}
	}

	/// <summary>
	/// Checks status and queue of all active sounds.
	/// </summary>
	public void UpdateLoopedSources()
	{
		// Iterates backwards so RemoveAt does not shift entries still to be visited.
		int i = m_fadeOutEffects.Count;
		while (i-- > 0)
		{
			if (m_fadeOutEffects[i] == null)
			{
				continue;
			}

			// A finished fade-out destroys its source and drops it from the loop list, so
			// StopLoopById cannot find it afterwards.
			if (m_fadeOutEffects[i].IsDone())
			{
				m_fadeOutEffects[i].m_source.clip = null;
				m_shouldLoopAudioSources.Remove(m_fadeOutEffects[i].m_source);
				Destroy(m_fadeOutEffects[i].m_source.gameObject);
				Destroy(m_fadeOutEffects[i]);
				m_fadeOutEffects.RemoveAt(i);
			}
		}

		i = m_fadeInEffects.Count;
		while (i-- > 0)
		{
			// A destroyed fade-in component compares equal to null under Unity's overload and is
			// only removed from the list here.
			if (m_fadeInEffects[i] == null)
			{
				m_fadeInEffects.RemoveAt(i);
				continue;
			}

			if (m_fadeInEffects[i].IsDone())
			{
				Destroy(m_fadeInEffects[i]);
				m_fadeInEffects.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// Attaches the manager, and its listener, to the first active object tagged AudioListenerRoot;
	/// the search runs every physics tick until one is found.
	/// </summary>
	private void UpdatePosition()
	{
		if (m_findNewRoot)
		{
			var roots = GameObject.FindGameObjectsWithTag("AudioListenerRoot");
			if (roots.Length == 0)
			{
				return;
			}

			Transform root = null;
			for (int i = 0; i < roots.Length; i++)
			{
				if (!roots[i].activeSelf)
				{
					continue;
				}

				root = roots[i].transform;
				break;
			}
			if (root == null)
			{
				return;
			}

			m_audioListenerRoot = root.transform;
			if (m_audioListenerRoot == null)
			{
				return;
			}

			// Zeroing the local pose puts the listener exactly at the root.
			transform.parent = m_audioListenerRoot;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			m_findNewRoot = false;
		}
	}

	/// <summary>
	/// Creates the AudioSource object that handles music and sounds.
	/// </summary>
	private void CreateAudioSources()
	{
		m_shouldLoopAudioSources = new List<AudioSource>();
		m_oneshotSources = new List<AudioSource>();

		m_musicAudioSources[0] = gameObject.AddComponent<AudioSource>();
		m_musicAudioSources[1] = gameObject.AddComponent<AudioSource>();

		for (int i = 0; i < m_musicAudioSources.Length; i++)
		{
			AudioSource musicAudioSource = m_musicAudioSources[i];
			musicAudioSource.loop = true;
			musicAudioSource.playOnAwake = false;
		}
	}

	/// <summary>
	/// Removes AudioSources that have finished playing.
	/// </summary>
	private void CleanupAudioSources()
	{
		int i = m_shouldLoopAudioSources.Count;
		while (i-- > 0)
		{
			if (m_shouldLoopAudioSources[i] == null)
			{
				// Remove by value takes out the first matching entry; for null entries that is the
				// first null in the list.
				m_shouldLoopAudioSources.Remove(m_shouldLoopAudioSources[i]);
			}
			else if (!m_loopingPaused && !m_shouldLoopAudioSources[i].isPlaying)
			{
				Destroy(m_shouldLoopAudioSources[i].gameObject);
				m_shouldLoopAudioSources.Remove(m_shouldLoopAudioSources[i]);
			}
		}

		i = m_oneshotSources.Count;
		while (i-- > 0)
		{
			if (m_oneshotSources[i] == null)
			{
				m_oneshotSources.Remove(m_oneshotSources[i]);
			}
			else if (!m_oneshotPaused && !m_oneshotSources[i].isPlaying)
			{
				Destroy(m_oneshotSources[i].gameObject);
				m_oneshotSources.Remove(m_oneshotSources[i]);
			}
		}
	}

	/// <summary>
	/// Retrieves the audio clip.
	/// </summary>
	/// <returns>The audio clip.</returns>
	/// <param name="audioName">Audio name.</param>
	private AudioClip GetAudioClip(string audioName)
	{
		if (m_AssetLoadingFunction == null)
		{
			Debug.LogError(GetType() + ": No asset loading function set!");
			return null;
		}

		return (AudioClip)m_AssetLoadingFunction(audioName);
	}

	/// <param name="musicName">name of the audioclip to play</param>
	/// <param name="volume">initial volume</param>
	/// <param name="playInAudioMixerGroup">Mixer group.</param>
	public void PlayMusic(string musicName, float volume, AudioMixerGroup playInAudioMixerGroup)
	{
		AudioClip clip = GetAudioClip(musicName);
		if (!clip)
		{
			Debug.LogError("AudioManager: Failed to load audio clip: " + musicName);
			return;
		}

        // The clip is assigned even while music is muted, so unmuting with changeImmediately can
        // start it.
        AudioSource source = AssignNewMainAudioSource(clip, volume, playInAudioMixerGroup);

		if (GetMusicMuted())
		{
			return;
		}

		source.Play();

        // Restores both music sources to full volume, undoing a fade or the dual-track split.
        for (int i = 0; i < m_musicAudioSources.Length; ++i)
        {
            if (m_musicAudioSources[i] == null)
            {
                return;
            }
            m_musicAudioSources[i].volume = 1;
        }
    }

    //slot 0 = main music source
    //slot 1 = additional source
    public void PlayMusic(string musicName, float volume, AudioMixerGroup playInAudioMixerGroup, int slot)
    {
        AudioClip clip = GetAudioClip(musicName);
        if (!clip)
        {
            Debug.LogError("AudioManager: Failed to load audio clip: " + musicName);
            return;
        }

        m_musicAudioSources[slot].clip = clip;
        m_musicAudioSources[slot].volume = volume;
        if (playInAudioMixerGroup)
        {
            m_musicAudioSources[slot].outputAudioMixerGroup = playInAudioMixerGroup;
        }

        if (GetMusicMuted())
        {
            return;
        }
        m_musicAudioSources[slot].Play();

    }

    private AudioSource AssignNewMainAudioSource(AudioClip clip, float volume, AudioMixerGroup audioMixerGroupToUse)
    {
        // The flag decides which source gets the new clip; the other one is cleared, so this path
        // plays one track at a time.
        AudioSource curSource = m_musicTrack1IsUsed ? m_musicAudioSources[1] : m_musicAudioSources[0];
        AudioSource newSource = m_musicTrack1IsUsed ? m_musicAudioSources[0] : m_musicAudioSources[1];

        float current = 0f;
        if (audioMixerGroupToUse)
        {
            // Reads track 1's current mixer level so it can be handed over to track 2.
            audioMixerGroupToUse.audioMixer.GetFloat("VolumeMusicTrack1", out current);
        }

        if (m_musicTrack2 != null)
        {
            m_musicTrack2.audioMixer.SetFloat("VolumeMusicTrack2", current);

            if (audioMixerGroupToUse)
            {
                // Drops track 1 to -30 dB, the bottom of GetUnnormalizedVolumeDb's range.
                audioMixerGroupToUse.audioMixer.SetFloat("VolumeMusicTrack1", GetUnnormalizedVolumeDb(0f));
                StartCoroutine(StartFadingToAudioMixerGroup(m_musicTrack2, "VolumeMusicTrack2", audioMixerGroupToUse, "VolumeMusicTrack1", current));
            }

            newSource.outputAudioMixerGroup = m_musicTrack2;
        }

        curSource.volume = volume;
        if (audioMixerGroupToUse)
        {
            curSource.outputAudioMixerGroup = audioMixerGroupToUse;
        }

		newSource.clip = null;
		curSource.clip = clip;

		// Flipped after the assignment, so the next call selects the other source.
		m_musicTrack1IsUsed = !m_musicTrack1IsUsed;
		return curSource;
	}

	/// <summary>
	/// Fades the fade in group up to the target volume and the fade out group down to the minimum volume.
	/// </summary>
	/// <returns>The fading to audio mixer group.</returns>
	/// <param name="fadeOut">Fade out.</param>
	/// <param name="fadeOutVolumeName">Fade out volume name.</param>
	/// <param name="fadeIn">Fade in.</param>
	/// <param name="fadeInVolumeName">Fade in volume name.</param>
	/// <param name="targetVolumeInDb">Target volume in db.</param>
	private IEnumerator StartFadingToAudioMixerGroup(AudioMixerGroup fadeOut, string fadeOutVolumeName, AudioMixerGroup fadeIn, string fadeInVolumeName, float targetVolumeInDb)
	{
		// Waits one second before fading starts.
		yield return new WaitForSeconds(1f);

		while (true)
        {
			float dbTimeFactor = Mathf.Abs(targetVolumeInDb) + Mathf.Abs(GetUnnormalizedVolumeDb(0f)) * (1f / m_crossfadeDurationInSec) * Time.deltaTime;

			float currentFadeInVolumeInDb = 0f;
			if (fadeIn != null && fadeIn.audioMixer != null)
			{
				fadeIn.audioMixer.GetFloat(fadeInVolumeName, out currentFadeInVolumeInDb);
                // The fade ends only when the fade-in group is at the target and the fade-out
                // group is at -30 dB or below.
                bool fadeInComplete = currentFadeInVolumeInDb >= targetVolumeInDb;

				float currentFadeOutVolumeInDb = 0f;
				fadeOut.audioMixer.GetFloat(fadeOutVolumeName, out currentFadeOutVolumeInDb);

                bool faceOutComplete = currentFadeOutVolumeInDb <= GetUnnormalizedVolumeDb(0f);

                if (fadeInComplete && faceOutComplete)
                    yield break;

                // Both levels are clamped to [-30 dB, target] so neither overshoots.
                fadeIn.audioMixer.SetFloat(fadeInVolumeName, Mathf.Clamp(currentFadeInVolumeInDb + dbTimeFactor, GetUnnormalizedVolumeDb(0f), targetVolumeInDb));
                fadeOut.audioMixer.SetFloat(fadeOutVolumeName, Mathf.Clamp(currentFadeOutVolumeInDb - dbTimeFactor, GetUnnormalizedVolumeDb(0f), targetVolumeInDb));
            }

			yield return null;
		}
	}

	/// <summary>
	/// Pauses playing music and loopadded audio.
	/// </summary>
	public void PauseMusic()
	{
		// Pauses only the two music sources; looped effects use PauseSounds.
		for (int i = 0; i < m_musicAudioSources.Length; i++)
		{
			m_musicAudioSources[i].Pause();
		}
	}

	/// <summary>
	/// stops the current song, optionally fading it out
	/// </summary>
	public void StopMusic(float fadeTime = 0f)
	{
		// Zero stops at once and clears both clips; any other value fades with a coroutine and
		// keeps the clips.
		if (fadeTime == 0f)
		{
			for (int i = 0; i < m_musicAudioSources.Length; i++)
			{
				m_musicAudioSources[i].Stop();
				m_musicAudioSources[i].clip = null;
			}
		}
		else
		{
			StartCoroutine(FadeAndStopMusic(fadeTime));
		}
	}

	public IEnumerator FadeAndStopMusic(float fadeTime)
	{
		float timePassed = 0f;
		while (timePassed < fadeTime)
		{
			foreach (var source in m_musicAudioSources)
			{
				// Lowers volume linearly so a source at 1 reaches about 0 after fadeTime seconds;
				// a source below 1 reaches 0 earlier and stays clamped there.
				source.volume -= Time.deltaTime / fadeTime;
			}

			timePassed += Time.deltaTime;

			yield return null;
		}

		foreach (var source in m_musicAudioSources)
		{
			source.Stop();
			// Volume goes back to 1 after stopping, so the next PlayMusic starts at full level.
			source.volume = 1;
		}
	}

	/// <summary>
	/// Resumes paused music.
	/// </summary>
	public void ResumeMusic()
	{
		if (GetMusicMuted())
		{
			return;
		}

		for (int i = 0; i < m_musicAudioSources.Length; i++)
		{
			// Play restarts a source that is not playing, including one with no clip; UnPause
			// covers the rest.
			if (!m_musicAudioSources[i].isPlaying)
				m_musicAudioSources[i].Play();
			else
				m_musicAudioSources[i].UnPause();
		}
	}

	public bool GetMusicMuted()
	{
		return m_musicMuted;
	}

	public bool GetSFXMuted()
	{
		return m_sfxMuted;
	}

	public void ToggleMusicMute(bool changeImmediately)
	{
		SetMusicMute(!m_musicMuted, changeImmediately);
	}

	public void ToggleSFXMute()
	{
		SetSFXMute(!m_sfxMuted);
	}

	public void SetSFXMute(bool state)
	{
		m_sfxMuted = state;

		int i = m_shouldLoopAudioSources.Count;
		while (i-- > 0)
		{
			var source = m_shouldLoopAudioSources[i];
			// Changes sources that are already playing; new sources read m_sfxMuted when they are
			// created.
			source.mute = state;
		}

		i = m_oneshotSources.Count;
		while (i-- > 0)
		{
			var source = m_oneshotSources[i];
			source.mute = state;
		}

		SaveAudioSettings();
	}

	public void SetMusicMute(bool state, bool changeImmediately)
	{
		m_musicMuted = state;

		for (int i = 0; i < m_musicAudioSources.Length; i++)
		{
			m_musicAudioSources[i].mute = state;
			
			// With changeImmediately, a source that has a clip but was never started because of
			// muting begins playing here.
			if (changeImmediately && m_musicAudioSources[i].clip != null && !m_musicAudioSources[i].isPlaying)
			{
				m_musicAudioSources[i].Play();
			}
		}
		SaveAudioSettings();
	}

	#region Play Oneshots

	/// <summary>
	/// Plays the oneshot.
	/// </summary>
	/// <param name="clipName">Clip name.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="mixGroup">Mix group.</param>
	public void PlayOneshotGlobal(string clipName, float volume, AudioMixerGroup mixGroup)
	{
		// Effects are dropped during Initialization state, so nothing plays while loading.
		if (IsAudioBlockedByLoading())
			return;

		// While muted, one-shots are skipped rather than created muted.
		if (m_sfxMuted)
		{
			return;
		}

		AudioClip clip = GetAudioClip(clipName);
		if (!clip)
		{
			Debug.LogError("AudioManager: Failed to load audio clip: " + clipName);
			return;
		}

		AudioSource dummyAudioSource = CreateDummyAudioSource();

		dummyAudioSource.clip = clip;
		dummyAudioSource.volume = m_sfxVolume * volume;
		dummyAudioSource.mute = m_sfxMuted;

		if (mixGroup)
			dummyAudioSource.outputAudioMixerGroup = mixGroup;

		dummyAudioSource.Play();
		m_oneshotSources.Add(dummyAudioSource);
	}

	/// <summary>
	/// Plays a sound locally.
	/// </summary>
	/// <param name="clipName">Sound name.</param>
	/// <param name="parent">Sound parent.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="mixGroup">Mix group.</param>
	/// <param name="audioSourceName">Name of the physical AudioSource</param>
	/// <param name="setParent">should the audiosource be a child of the parent?</param>
	public void PlayOneshotLocal(string clipName, GameObject parent, float volume, AudioMixerGroup mixGroup, string audioSourceName, bool setParent)
	{
		if (IsAudioBlockedByLoading())
			return;

		if (m_sfxMuted)
		{
			return;
		}

		if (string.IsNullOrEmpty(clipName))
			return;

		AudioClip clip = GetAudioClip(clipName);
		if (!clip)
		{
			Debug.LogError("AudioManager: Failed to load audio clip: " + clipName);
			return;
		}

		AudioSource source = CreateAudioSource(parent, audioSourceName, setParent);
		if (source == null)
			return;

		source.clip = clip;
		// Fully 3D, so distance from the listener affects loudness.
		source.spatialBlend = 1;
		source.volume = m_sfxVolume * volume;
		source.mute = m_sfxMuted;

		if (mixGroup)
			source.outputAudioMixerGroup = mixGroup;

		source.Play();
		m_oneshotSources.Add(source);
	}

	private bool IsAudioBlockedByLoading()
	{
		GameStateNavigation gameStateNavigation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<GameStateNavigation>();
		if (gameStateNavigation != null && gameStateNavigation.CurrentGameState == GameState.Initialization)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Plays loops global.
	/// </summary>
	/// <param name="clipName">Clip name.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="mixGroup">Mix group.</param>
	/// <param name="fadeInTime">Fade in time.</param>
	/// <returns> id of the loop instance, so you can stop it with StopLoopById()</returns>
	public int PlayLoopGlobal(string clipName, float volume, AudioMixerGroup mixGroup, float fadeInTime = 2f)
	{
		AudioClip clip = GetAudioClip(clipName);
		if (!clip)
		{
			Debug.LogError("AudioManager: Failed to load audio clip: " + clipName);
			return 0;
		}

		AudioSource dummyAudioSource = CreateDummyAudioSource();

		dummyAudioSource.loop = true;
		dummyAudioSource.clip = clip;
		// Overwrites the clip's name with the requested name, which StopAllLoopsByName matches
		// against.
		dummyAudioSource.clip.name = clipName;
		dummyAudioSource.volume = m_sfxVolume * volume;
		dummyAudioSource.mute = m_sfxMuted;

		if (mixGroup)
			dummyAudioSource.outputAudioMixerGroup = mixGroup;


		// The fade-in starts from the volume set just above and ends at the raw volume argument,
		// without the m_sfxVolume factor.
		if (fadeInTime != 0f)
		{
			CreateLoopFadeIn(dummyAudioSource, fadeInTime, volume);
		}


		dummyAudioSource.Play();

		m_shouldLoopAudioSources.Add(dummyAudioSource);


		// The instance ID of the AudioSource is the handle StopLoopById searches for; 0 means the
		// clip failed to load.
		return dummyAudioSource.GetInstanceID();
	}

	/// <summary>
	/// Plays a sound looping locally.
	/// </summary>
	/// <param name="clipName">Sound name.</param>
	/// <param name="parent">Sound parent.</param>
	/// <param name="volume">Volume.</param>
	/// <param name="mixGroup">Mix group.</param>
	/// <param name="audioSourceName">Name of the physical AudioSource</param>
	/// <returns> id of the loop instance, so you can stop it with StopLoopById()</returns>
	/// <param name="setParent">should the audiosource be a child of the parent</param>
	/// <param name="fadeInTime">fade in time in seconds</param>
	public int PlayLoopLocal(string clipName, GameObject parent, float volume, AudioMixerGroup mixGroup, string audioSourceName, bool setParent, float fadeInTime)
	{
		AudioClip clip = GetAudioClip(clipName);
		if (!clip)
		{
			Debug.LogError("AudioManager: Failed to load audio clip: " + clipName);
			return 0;
		}

		AudioSource source = CreateAudioSource(parent, audioSourceName, setParent);
		if (source == null)
		{
			// -1 means no source could be created, as opposed to 0 for a missing clip.
			return -1;
		}

		source.loop = true;
		source.clip = clip;
		source.clip.name = clipName;
		source.spatialBlend = 1;
		source.volume = m_sfxVolume * volume;
		source.mute = m_sfxMuted;

		if (mixGroup)
			source.outputAudioMixerGroup = mixGroup;

		if (fadeInTime != 0f)
		{
			CreateLoopFadeIn(source, fadeInTime, volume);
		}

		source.Play();
		m_shouldLoopAudioSources.Add(source);

		return source.GetInstanceID();
	}

	/// <summary>
	/// Create a sound source with a given audio source substituted through AssetLoadingFunction
	/// </summary>
	/// <param name="parent"></param>
	/// <param name="audioSourceName"></param>
	/// <param name="setParent"></param>
	/// <returns></returns>
	private AudioSource CreateAudioSource(GameObject parent, string audioSourceName, bool setParent)
	{
		GameObject newGameObject = null;
		// Without a source name, a plain global source is returned and parent is ignored.
		if (!string.IsNullOrEmpty(audioSourceName))
		{
			var prefab = m_AssetLoadingFunction(audioSourceName);
			if (prefab != null)
			{
                newGameObject = Instantiate(prefab) as GameObject;
			}
		}
		else
		{
			DebugLog.Warn(GetType(), "Trying to play a 3D sound without giving a valid audio source!");
			return CreateDummyAudioSource();
		}

		if (newGameObject == null)
		{
			// If the prefab cannot be loaded, a bare GameObject with an AudioSource is used
			// instead.
			newGameObject = new GameObject("AudioSource", typeof(AudioSource));
		}

		if (parent != null)
		{
			if (setParent)
			{
				newGameObject.transform.SetParent(parent.transform);
				newGameObject.transform.localPosition = Vector3.zero;
			}
			else
			{
				// With setParent false the source is put under the manager at its position, not at
				// the given parent.
				newGameObject.transform.SetParent(transform);
				newGameObject.transform.position = transform.position;
			}
		}

		newGameObject.transform.localRotation = Quaternion.identity;
		newGameObject.transform.localScale = Vector3.one;

		var source = newGameObject.GetComponent<AudioSource>();
		// Doppler is off so moving emitters or listener do not change pitch.
		source.dopplerLevel = 0;
		return source;
	}

	/// <summary>
	/// creates a regular audiosource without any configuration on this gameobject
	/// </summary>
	/// <returns>The dummy audio source.</returns>
	private AudioSource CreateDummyAudioSource()
	{
        GameObject AudioSource = new GameObject("AudioSourceGlobal");
        AudioSource.transform.SetParent(transform);
		AudioSource.transform.localPosition = Vector3.zero;
		return AudioSource.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Stops the loop by id.
	/// </summary>
	/// <param name="id">Instance Id of the loop needed to be stopped.</param>
	/// <param name="fadetime">Fadetime in seconds, or 0 to immidiatly stop the loop</param>
	public void StopLoopById(int id, float fadetime)
	{
		int i = m_shouldLoopAudioSources.Count;
		while (i-- > 0)
		{
			if (m_shouldLoopAudioSources[i].GetInstanceID() != id)
				continue;

			// Any nonzero fadetime, negative included, gives a soft stop because of the absolute
			// value.
			if (Math.Abs(fadetime) > 0f)
			{
				// soft stop
				CreateLoopFadeOut(i, fadetime);
			}
			else
			{
				//hard stop
				Destroy(m_shouldLoopAudioSources[i].gameObject);
				m_shouldLoopAudioSources.RemoveAt(i);
			}
			// Only the first source with a matching ID is handled.
			return;
		}
	}

	/// <summary>
	/// Stops all loops that match the given name.
	/// </summary>
	/// <param name="loopName">Name of the loop to stop.</param>
	/// <param name="fadetime">Fadetime in seconds, or 0 to immidiatly stop the loop</param>
	public void StopAllLoopsByName(string loopName, float fadetime)
	{
		int i = m_shouldLoopAudioSources.Count;
		while (i-- > 0)
		{
			// Checks every loop, so all loops with this clip name are stopped.
			if (m_shouldLoopAudioSources[i].clip.name != loopName)
				continue;

			if (Math.Abs(fadetime) > 0f)
			{
				CreateLoopFadeOut(i, fadetime);
			}
			else
			{
				m_shouldLoopAudioSources[i].clip = null;
				Destroy(m_shouldLoopAudioSources[i].gameObject);
				m_shouldLoopAudioSources.RemoveAt(i);
			}
		}
	}

	#endregion

	#region Fader creation

	private void CreateLoopFadeOut(int index, float fadetime)
	{
		// The fade component goes on the source's own GameObject and is destroyed with it.
		AudioFadeOutEffect aEffect = m_shouldLoopAudioSources[index].gameObject.AddComponent<AudioFadeOutEffect>();
		aEffect.m_source = m_shouldLoopAudioSources[index];
		aEffect.m_fadeTime = fadetime;
		// Rate per second: volume 0.8 over 2 s gives 0.4 per second.
		aEffect.m_delta = aEffect.m_source.volume / fadetime;
		m_fadeOutEffects.Add(aEffect);
	}

	private void CreateLoopFadeIn(AudioSource source, float fadetime, float targetVolume)
	{
		AudioFadeInEffect fadeIn = source.gameObject.AddComponent<AudioFadeInEffect>();
		fadeIn.m_source = source;
		fadeIn.m_fadeTime = fadetime;
		fadeIn.m_targetVolume = targetVolume;
		// The rate is taken from the volume before it is set to 0: volume 0.6 over 3 s gives 0.2
		// per second up to m_targetVolume.
		fadeIn.m_delta = fadeIn.m_source.volume / fadetime;
		source.volume = 0f;
		m_fadeInEffects.Add(fadeIn);
	}

	#endregion

	#region Pause

	/// <summary>
	/// Pause sounds based on the given parameters.
	/// </summary>
	/// <param name="looping">If set to <c>true</c> looping.</param>
	/// <param name="oneshot">If set to <c>true</c> oneshot.</param>
	public void PauseSounds(bool looping, bool oneshot)
	{
		if (looping)
		{
			m_loopingPaused = true;
			foreach (AudioSource source in m_shouldLoopAudioSources)
			{
				if (source == null)
				{
					continue;
				}

				source.Pause();
			}
		}

		if (oneshot)
		{
			m_oneshotPaused = true;
			foreach (AudioSource source in m_oneshotSources)
			{
				if (source == null)
				{
					continue;
				}

				source.Pause();
			}
		}
	}

	/// <summary>
	/// Unpause sounds based on the given parameters.
	/// </summary>
	/// <param name="looping">If set to <c>true</c> looping.</param>
	/// <param name="oneshot">If set to <c>true</c> oneshot.</param>
	public void UnpauseSounds(bool looping, bool oneshot)
	{
		if (looping)
		{
			m_loopingPaused = false;
			foreach (AudioSource source in m_shouldLoopAudioSources)
			{
				source.UnPause();
			}
		}

		if (oneshot)
		{
			m_oneshotPaused = false;
			foreach (AudioSource source in m_oneshotSources)
			{
				source.UnPause();
			}
		}
	}
    #endregion

    public int PlayFromAsset(string assetName, float fadeInTime = 0f)
	{
		int identifier = 0;
		if (!m_audioAssetManager)
		{
			DebugLog.Error(GetType(), "m_audioAssetManager not set!");
			return identifier;
		}

		AudioAsset aAsset = m_audioAssetManager.GetAudioAsset(assetName);
		if (!aAsset)
		{
			Debug.LogWarning("AudioManager: Failed to load audio asset: " + assetName);
			return identifier;
		}

		switch (aAsset.m_distribution)
		{
		case SoundDistribution.Music:
			PlayMusic(aAsset.GetAudioClipName(), aAsset.m_volume, aAsset.m_mixerGroup);
			break;
		case SoundDistribution.Loop:
			identifier = PlayLoopGlobal(aAsset.GetAudioClipName(), aAsset.m_volume, aAsset.m_mixerGroup);
			break;
		case SoundDistribution.Oneshot:
			PlayOneshotGlobal(aAsset.GetAudioClipName(), aAsset.m_volume, aAsset.m_mixerGroup);
			break;
		}

		return identifier;
	}

	public int PlayDualMusicAsset(string assetName, float fadeInTime = 0f)
	{
		if (!m_audioAssetManager)
		{
			DebugLog.Error(GetType(), "m_audioAssetManager not set!");
			return 0;
		}

		AudioAsset aAsset = m_audioAssetManager.GetAudioAsset(assetName);
		if (!aAsset)
		{
			Debug.LogWarning("AudioManager: Failed to load audio asset: " + assetName);
			return 0;
		}

        // Slot 0 gets the asset's second clip name, slot 1 its default one.
        PlayMusic(aAsset.GetAudioClipName(1), aAsset.m_volume, aAsset.m_mixerGroup, 0);
        PlayMusic(aAsset.GetAudioClipName(), aAsset.m_volume, aAsset.m_mixerGroup, 1);

        if (m_musicAudioSources.Length == 2)
        {
            // Slot 0 starts audible and slot 1 silent; HandleDualTrackChange blends slot 1 in
            // later.
            m_musicAudioSources[0].volume = 1f;
            m_musicAudioSources[1].volume = 0f;
        }

        return 0;
	}


	/// <summary>
	/// Play a Audiclip from the library, by name
	/// </summary>
	/// <returns> id of the loop instance, so you can stop it with StopLoopById()</returns>
	/// <param name="assetName">name of the audioclip that should be played</param>
	/// <param name="source">overwrite audiosource?</param>
	/// <param name="volumeOverride">volume</param>
	/// <param name="fadeInTime">fade in time in seconds</param>
	public int PlayFromAsset(string assetName, GameObject source, float volumeOverride = 1f, float fadeInTime = 0f)
	{
		int identifier = 0;
		if (!m_audioAssetManager)
		{
			DebugLog.Error(GetType(), "m_audioAssetManager not set!");
			return -1;
		}

		AudioAsset aAsset = m_audioAssetManager.GetAudioAsset(assetName);
		if (!aAsset)
		{
			Debug.LogError("AudioManager: Failed to load audio asset: " + assetName);
			return -1;
		}

		switch (aAsset.m_distribution)
		{
		case SoundDistribution.Loop:
			identifier = PlayLoopLocal(aAsset.GetAudioClipName(), source, aAsset.m_volume * volumeOverride, aAsset.m_mixerGroup, aAsset.AudioSourceName, true, fadeInTime);
			break;
		case SoundDistribution.Oneshot:
			PlayOneshotLocal(aAsset.GetAudioClipName(), source, aAsset.m_volume * volumeOverride, aAsset.m_mixerGroup, aAsset.AudioSourceName, true);
			break;
		}

		return identifier;
	}

    #region dual music source

    public void HandleDualTrackChange(float percent)
    {
        if (!m_useDualMusic) return;

        if (m_musicAudioSources.Length == 2 && m_musicAudioSources[1] != null)
        {
            // percent 0 gives slot 1 full volume, percent 1 silences it; slot 0 does not change.
            m_musicAudioSources[1].volume = 1 - percent;
        }
    }

    public void ToggleDualTrack()
    {
        m_useDualMusic = !m_useDualMusic;
    }

    public bool GetUseDualTrack()
    {
        return m_useDualMusic;
    }

    #endregion

    #region mixer snapshot handling
    void SetNewSnapshot(AudioMixerSnapshot snapshot, float transitionDelay)
	{
        snapshot.TransitionTo(transitionDelay);
    }
    #endregion


    public void ReparentToRoot()
	{
		gameObject.transform.parent = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().transform;
		// The next FixedUpdate searches for the tagged listener root again and moves the manager
		// onto it.
		m_findNewRoot = true;
	}
}
