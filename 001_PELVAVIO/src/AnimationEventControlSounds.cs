/*
 * Plays and stops sounds through the audio manager from DIContainer. Each AudioLabel entry pairs a
 * label with an asset GameObject whose name is passed to PlayFromAsset. A string selects an entry
 * either as an index or by label. The returned id is kept in m_loopedId, which blocks replaying
 * while it is neither 0 nor -1. StopMappedSfx and StopAllLoopedSounds pass that id to StopLoopById
 * and reset it to 0, and disabling or destroying the component stops every tracked sound.
 */
using UnityEngine;
using System.Collections.Generic;

//*************************************************************************

[System.Serializable]
public class AudioLabel
{
    /// <summary>
    /// Compared with == against non-numeric strings given to the play and stop methods; the first
    /// matching entry wins.
    /// </summary>
    public string m_label;
    /// <summary>
    /// Only its name is used, as the asset key for PlayFromAsset; a null asset makes the entry
    /// unusable.
    /// </summary>
    public GameObject m_asset;
    /// <summary>
    /// Holds the id returned by the last play call. It is NonSerialized, so it is not saved with
    /// the component and starts at 0 on a fresh instance.
    /// </summary>
    [System.NonSerialized]
    public int m_loopedId;
}

[AddComponentMenu("")]
[DisallowMultipleComponent]
public class AnimationEventControlSounds : AnimationEventBase
{
    [SerializeField]
    public List<AudioLabel> m_audioLabels = new List<AudioLabel>();

    //*************************************************************************

    public void PlayMappedSfx(string name)
    {
        this.PlaySfxFromList(name, false);
    }

    /// <summary>
    /// The global variant omits this.gameObject when calling PlayFromAsset; the local variant
    /// passes it.
    /// </summary>
    public void PlayMappedSfxGlobal(string name)
    {
        this.PlaySfxFromList(name, true);
    }

    public void StopMappedSfx(string name)
    {
        string method = "StopMappedSfx";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            bool isNumber = int.TryParse(name, out index);

            if (isNumber)
            {
                if (index >= 0 && index < m_audioLabels.Count && m_audioLabels[index].m_asset != null)
                {
                    // Resetting the id to 0 after StopLoopById lets PlaySfxFromList start this
                    // entry again.
                    DIContainer.GetAudioManager().StopLoopById(m_audioLabels[index].m_loopedId, 0.1f);
                    m_audioLabels[index].m_loopedId = 0;
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": AudioAssets[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                for (int i = 0; i < m_audioLabels.Count; ++i)
                {
                    // Only the first entry with this label is stopped. A missing label or a null
                    // asset returns silently.
                    if (m_audioLabels[i].m_label == name)
                    {
                        if (m_audioLabels[i].m_asset == null)
                        {
                            return;
                        }
                        DIContainer.GetAudioManager().StopLoopById(m_audioLabels[i].m_loopedId, 0.1f);
                        m_audioLabels[i].m_loopedId = 0;
                        return;
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - " + method +
                ": Parameter string is empty!", this.gameObject);
        }
    }

    private void PlaySfxFromList(string name, bool playGlobal)
    {
        // Names the public entry point in warnings. PlayMusic also arrives here with playGlobal
        // true, so its warnings read PlayMappedSfxGlobal.
        string method = playGlobal ? "PlayMappedSfxGlobal" : "PlayMappedSfx";

        if (string.IsNullOrEmpty(name) == false)
        {
            int index = 0;
            bool isNumber = int.TryParse(name, out index);
            if (isNumber)
            {
                if (index >= 0 && index < m_audioLabels.Count && m_audioLabels[index].m_asset != null)
                {
                    // special rule, sound should not be started twice or more
                    if (playGlobal)
                    {
                        // An id other than 0 or -1 means the entry still holds a sound started
                        // earlier, so the call is ignored. For example, after a play returned 7,
                        // repeats do nothing until a stop resets the id to 0.
                        if (m_audioLabels[index].m_loopedId != 0 && m_audioLabels[index].m_loopedId != -1)
                            return;

                        m_audioLabels[index].m_loopedId = DIContainer.GetAudioManager().PlayFromAsset(m_audioLabels[index].m_asset.name, 0.0f);
                    }
                    else
                    {
                        if (m_audioLabels[index].m_loopedId != 0 && m_audioLabels[index].m_loopedId != -1)
                            return;

                        // Passes this.gameObject along with 1.0f and 0.0f, and stores the returned
                        // id the same way as the global call.
                        m_audioLabels[index].m_loopedId = DIContainer.GetAudioManager().PlayFromAsset(m_audioLabels[index].m_asset.name, this.gameObject, 1.0f, 0.0f);
                    }
                }
                else
                {
                    Debug.LogWarning(this.GetType() + " - " + method +
                        ": AudioAssets[" + index + "] is missing!", this.gameObject);
                }
            }
            else
            {
                for (int i = 0; i < m_audioLabels.Count; ++i)
                {
                    // The label path ends at the first matching label, whether or not it starts a
                    // sound.
                    if (m_audioLabels[i].m_label == name)
                    {
                        if (m_audioLabels[i].m_asset == null)
                        {
                            return;
                        }

                        if (playGlobal)
                        {
                            // As on the index path, an id other than 0 or -1 is still tracked.
                            if (m_audioLabels[i].m_loopedId != 0 && m_audioLabels[i].m_loopedId != -1)
                            {
                                return;
                            }
                            m_audioLabels[i].m_loopedId = DIContainer.GetAudioManager().PlayFromAsset(m_audioLabels[i].m_asset.name, 0.0f);
                        }
                        else
                        {
                            // Unity's overloaded == reports a destroyed component as null, so no
                            // sound is started that would need this.gameObject.
                            if (this == null)
                            {
                                return;
                            }
                            if (m_audioLabels[i].m_loopedId != 0 && m_audioLabels[i].m_loopedId != -1)
                            {
                                return;
                            }
                            m_audioLabels[i].m_loopedId = DIContainer.GetAudioManager().PlayFromAsset(m_audioLabels[i].m_asset.name, this.gameObject, 1.0f, 0.0f);
                        }
                        return;
                    }
                }
            }
        }
        else
        {
            Debug.LogWarning(this.GetType() + " - " + method +
                ": Parameter string is empty!", this.gameObject);
        }
    }

    /// <summary>
    /// Identical to PlayMappedSfxGlobal: same lookup, same replay guard, same id tracking.
    /// </summary>
    public void PlayMusic(string name)
    {
        this.PlaySfxFromList(name, true);
    }

    //*************************************************************************

    void OnDisable()
    {
        // Stops tracked sounds so none outlive the disabled component; re-enabling does not
        // restart them.
        this.StopAllLoopedSounds();
    }

    void OnDestroy()
    {
        // OnDisable runs first for an enabled component, so ids are usually already 0 here and
        // nothing is stopped twice.
        this.StopAllLoopedSounds();
    }

    public void StopAllLoopedSounds()
    {
        foreach (AudioLabel label in m_audioLabels)
        {
            // Null list entries are skipped.
            if (label == null)
                continue;

            // label has a started looped sound, so stop it by fading it out
            if (label.m_loopedId != 0 && label.m_loopedId != -1)
            {
                DIContainer.GetAudioManager().StopLoopById(label.m_loopedId, 0.1f);
                label.m_loopedId = 0;
            }
        }
    }
}
