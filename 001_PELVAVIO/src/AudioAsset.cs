/*
 * Holds one named sound entry built from AudioAssetData: clip names with matching weights, a mixer
 * group, distribution, volume, source name and a selection rule. SetupData must run before a clip
 * is picked; it fills the lists and, for the Weighted type only, sums the weight pool.
 * GetAudioClipName then picks a clip by random, cycling or weighted choice, and its index overload
 * returns the clip at a given position or null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

[System.Serializable]
public class AudioAsset : ScriptableObject
{
    public string m_assetName;
    [SerializeField] private List<string> m_audioClips = new List<string>();
    /// <summary>
    /// Parallel to m_audioClips: the weight at index i belongs to the clip at index i.
    /// </summary>
    [SerializeField] private List<int> m_weights = new List<int>();
    public AudioMixerGroup m_mixerGroup;
    public SoundDistribution m_distribution;
    public float m_volume;
    private string m_audioSourceName;
    public AudioSelectionType m_selectionType;
    private int m_cycleIndex = 0;
    /// <summary>
    /// Sum of all weights, computed only when the selection type is Weighted.
    /// </summary>
    private int m_weightPool = 0;

    public string AudioSourceName { get { return m_audioSourceName; } }

    /// <summary>
    /// Populate data from AudioAssetData
    /// </summary>
    /// <param name="data">Audio config</param>
    public void SetupData(AudioAssetData data)
    {
        m_assetName = data.m_ObjectName;
        m_mixerGroup = data.m_mixerGroup;
        m_distribution = data.m_SoundDistribution;
        m_volume = data.m_volume;
        m_audioSourceName = data.m_AudioSource.m_Name;
        m_selectionType = data.m_SelectionType;

        // Entries are appended to whatever the lists already hold.
        for (int i = 0; i < data.m_AudioAssets.Count; i++)
        {
            m_audioClips.Add(data.m_AudioAssets[i].m_clipName);
            m_weights.Add(data.m_AudioAssets[i].m_weight);
        }

        m_cycleIndex = 0;

        if (m_selectionType == AudioSelectionType.Weighted)
        {
            m_weightPool = 0;
            for (int i = 0; i < m_weights.Count; i++)
            {
                m_weightPool += m_weights[i];
            }
        }

    }


    /// <summary>
    /// Select an audio clip according to the selection type
    /// </summary>
    public string GetAudioClipName()
    {
        if (m_audioClips.Count == 0)
        {
            return null;
        }

        if (m_selectionType == AudioSelectionType.Random)
        {
            // The integer overload of Random.Range excludes its upper bound, so every index from 0
            // to Count - 1 can be picked.
            return m_audioClips[Random.Range(0, m_audioClips.Count)];
        }
        else if (m_selectionType == AudioSelectionType.Cycle)
        {
            // The index is advanced before it is read, so with three clips the calls after setup
            // return index 1, 2, 0, 1 and so on.
            m_cycleIndex++;
            if (m_cycleIndex >= m_audioClips.Count)
            {
                m_cycleIndex = 0;
            }

            return m_audioClips[m_cycleIndex];
        }
        else
        {
            // With weights 3 and 1, the pool is 4: draws 0 to 2 return the first clip and a draw
            // of 3 returns the second.
            int randomi = Random.Range(0, m_weightPool);
            int weightStep = 0;

            for (int i = 0; i < m_weights.Count; i++)
            {
                if (randomi >= weightStep && randomi < (weightStep + m_weights[i]))
                {
                    return m_audioClips[i];
                }

                weightStep += m_weights[i];
            }
        }

        // Reached when no weight range holds the draw, for example when every weight is zero and
        // the pool is 0.
        return null;
    }


    /// <summary>
    /// Select an audio clip
    /// </summary>
    /// <param name="index">Index in the list</param>
    public string GetAudioClipName(int index)
    {

        if (m_audioClips.Count == 0)
        {
            return null;
        }

        // Valid indices run from 0 to Count - 1; anything else gives null rather than an
        // exception.
        if (index < 0 || index > m_audioClips.Count - 1)
        {
            return null;
        }

        return m_audioClips[index];
    }

    /// <summary>
    /// Get the audiomixer the audioasset should use for playback
    /// </summary>
    public AudioMixerGroup GetAudioMixer()
    {
        return m_mixerGroup;
    }
}
