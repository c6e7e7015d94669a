/*
 * Holds one audio entry for the reference system: mixer group, distribution, volume, an audio
 * source reference, a selection type and a weighted list of clips. CopyData assigns the scalar
 * settings directly and rebuilds the source chunk and every clip chunk as new objects, so a copy
 * and its source share no chunk instances. The chunk classes supply the copy constructors that
 * CopyData relies on.
 */
using UnityEngine;
using System.Collections.Generic;

//================================================================================
[System.Serializable]
public class AudioAssetData : ReferenceData
{
  public UnityEngine.Audio.AudioMixerGroup m_mixerGroup;
  public SoundDistribution m_SoundDistribution;
  public float m_volume = 1.0f;
  public AudioSourceChunk m_AudioSource = new AudioSourceChunk();
  public AudioSelectionType m_SelectionType;
  public List<AudioAssetChunk> m_AudioAssets = new List<AudioAssetChunk>();

  //--------------------------------------------------------------------------
  public AudioAssetData (int index, string objectName, string guid)
      : base (index, objectName, guid)
  {
  }

  //--------------------------------------------------------------------------
  public AudioAssetData ()
  {

  }

  //--------------------------------------------------------------------------
  public AudioAssetData (AudioAssetData data)
  {
    // A null source throws in the base copy, which reads the source's index before any check.
    CopyData (data);
  }

  //--------------------------------------------------------------------------
  public override void CopyData (StringData data)
  {
    base.CopyData(data);
    AudioAssetData other = data as AudioAssetData;

    // The base copy already demands a ReferenceData, so this path is taken only for another
    // ReferenceData subtype; then only index, name and guid are copied.
    if (other == null) {
      return;
    } //if

    m_mixerGroup = other.m_mixerGroup;
    m_SoundDistribution = other.m_SoundDistribution;
    m_volume = other.m_volume;
    // The chunk's copy constructor turns a null source chunk into empty name and guid strings.
    m_AudioSource = new AudioSourceChunk (other.m_AudioSource);
    m_SelectionType = other.m_SelectionType;

    // A fresh list of fresh chunks, so editing a clip in the copy leaves the source's clips
    // unchanged.
    m_AudioAssets = new List<AudioAssetChunk>();
    for (int i = 0; i < other.m_AudioAssets.Count; ++i) {
      m_AudioAssets.Add (new AudioAssetChunk(other.m_AudioAssets[i]));
    } //for
  }
}

//--------------------------------------------------------------------------
[System.Serializable]
public class AudioAssetChunk
{
  public string m_clipName;
  public string m_guid;
  public string m_path;
  public int m_weight;

  //--------------------------------------------------------------------------
  public AudioAssetChunk()
  {
    m_clipName = "New Audio Clip";
    m_guid = string.Empty;
    m_path = string.Empty;
    m_weight = 0;
  }

  //--------------------------------------------------------------------------
  public AudioAssetChunk(AudioAssetChunk toCopyFrom)
  {
    // Expects a non-null source; unlike AudioSourceChunk there is no null branch here.
    m_clipName = toCopyFrom.m_clipName;
    m_guid = toCopyFrom.m_guid;
    m_path = toCopyFrom.m_path;
    m_weight = toCopyFrom.m_weight;
  }
}

//--------------------------------------------------------------------------
[System.Serializable]
public class AudioSourceChunk
{
  public string m_Name;
  public string m_Guid;

  //--------------------------------------------------------------------------
  public AudioSourceChunk()
  {
    m_Name = string.Empty;
    m_Guid = string.Empty;
  }

  //--------------------------------------------------------------------------
  public AudioSourceChunk(AudioSourceChunk toCopyFrom)
  {
    // A null source gives the same empty state as the parameterless constructor.
    if (toCopyFrom == null) {
      m_Name = string.Empty;
      m_Guid = string.Empty;
      return;
    }

    m_Name = toCopyFrom.m_Name;
    m_Guid = toCopyFrom.m_Guid;
  }
}
