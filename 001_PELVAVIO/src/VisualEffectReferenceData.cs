/*
 * Reference data holding an ordered mix of effect steps of several types. Each type has its own
 * serialized typed list, m_dataListLookup maps each type name to its list, and m_dataIndices lists
 * the type name of every step in sequence order. GetFullList rebuilds the mixed sequence by
 * walking m_dataIndices and taking the next item from each type's list; UpdateList splits a
 * sequence back into the lists and the index. CopyData makes new step objects through
 * VisualEffectDataFactory.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//================================================================================
[Serializable]
public class VisualEffectReferenceData : ReferenceData {

  #region Variables

  public string m_Tag;

  // Stores the order the data appears in, so that the full list can be
  // reconstructed in the same order it was stored in.
  private Dictionary<string, System.Collections.IList> m_dataListLookup;
  /// <summary>
  /// The nth occurrence of a type name here stands for the nth item of that type's list, so the
  /// lists and this index must change together.
  /// </summary>
  [SerializeField]
  private List<string> m_dataIndices;

  /// <summary>
  /// One list per concrete type, because Unity serializes list items by the field's declared
  /// element type.
  /// </summary>
  [SerializeField]
  private List<VisualEffectDataSpawn> m_spawnData;
  [SerializeField]
  private List<VisualEffectDataCamera> m_cameraData;
  [SerializeField]
  private List<VisualEffectDataAudio> m_audioData;
  [SerializeField]
  private List<VisualEffectDataAnimation> m_animData;
  [SerializeField]
  private List<VisualEffectDataTimeScale> m_timeScaleData;
  [SerializeField]
  private List<VisualEffectDataSpawnHUD> m_spawnHUDData;
  [SerializeField]
  private List<VisualEffectDataSpeechBubble> m_speechBubbleData;

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public VisualEffectReferenceData(int index, string objectName, string guid) : base (index, objectName, guid) {
    // Both this and the parameterless constructor start with one default Spawn step and the index
    // ["Spawn"].
    m_cameraData = new List<VisualEffectDataCamera>();
    m_audioData = new List<VisualEffectDataAudio>();
    m_animData = new List<VisualEffectDataAnimation>();
    m_timeScaleData = new List<VisualEffectDataTimeScale>();
    m_spawnHUDData = new List<VisualEffectDataSpawnHUD>();
    m_speechBubbleData = new List<VisualEffectDataSpeechBubble>();

    m_Tag = string.Empty;
    m_dataListLookup = new Dictionary<string, System.Collections.IList> ();
    m_dataIndices = new List<string> { "Spawn" };

    m_spawnData = new List<VisualEffectDataSpawn>();
    m_spawnData.Add(new VisualEffectDataSpawn());
    m_spawnData[0].m_EffectType = "Spawn";

    // Must follow list creation, because the lookup stores these list objects themselves;
    // assigning a new list to a field later would leave the lookup on the old one.
    Init ();
  }


  //--------------------------------------------------------------------------
  public VisualEffectReferenceData() {
    m_cameraData = new List<VisualEffectDataCamera>();
    m_audioData = new List<VisualEffectDataAudio>();
    m_animData = new List<VisualEffectDataAnimation>();
    m_timeScaleData = new List<VisualEffectDataTimeScale>();
    m_spawnHUDData = new List<VisualEffectDataSpawnHUD>();
    m_speechBubbleData = new List<VisualEffectDataSpeechBubble>();

    m_Tag = string.Empty;
    m_dataListLookup = new Dictionary<string, System.Collections.IList>();
    m_dataIndices = new List<string> { "Spawn" };

    m_spawnData = new List<VisualEffectDataSpawn>();
    m_spawnData.Add(new VisualEffectDataSpawn());
    m_spawnData[0].m_EffectType = "Spawn";

    Init();
  }

  //--------------------------------------------------------------------------
  public VisualEffectReferenceData(VisualEffectReferenceData vfxReferenceData) {
    m_cameraData = new List<VisualEffectDataCamera>();
    m_audioData = new List<VisualEffectDataAudio>();
    m_animData = new List<VisualEffectDataAnimation>();
    m_timeScaleData = new List<VisualEffectDataTimeScale>();
    m_spawnHUDData = new List<VisualEffectDataSpawnHUD>();
    m_speechBubbleData = new List<VisualEffectDataSpeechBubble>();

    m_Tag = string.Empty;
    m_dataListLookup = new Dictionary<string, System.Collections.IList> ();
    m_dataIndices = new List<string> { "Spawn" };

    // Empty Spawn list with a one-entry index; CopyData below replaces both the lists' contents
    // and the index.
    m_spawnData = new List<VisualEffectDataSpawn>();

    Init ();
    CopyData (vfxReferenceData);
  }

  //--------------------------------------------------------------------------
  public List<string> DataIndicesCopy {
    // A new list each read, so callers cannot change the stored order.
    get { return new List<string> (m_dataIndices); }
  }

  //============================================================================
  /* Private Methods */
  //--------------------------------------------------------------------------
  private void Init () {
    m_dataListLookup = new Dictionary<string, System.Collections.IList> ();
    m_dataListLookup.Add ("Spawn", m_spawnData);

    AddonInit();
  }

  #region Overrides

  //--------------------------------------------------------------------------
  public override void CopyData(StringData data)
  {
    base.CopyData (data);

    // The source must be a VisualEffectReferenceData, otherwise this throws. The lists are
    // cleared before the copied items are added.
    VisualEffectReferenceData referenceData = data as VisualEffectReferenceData;
    m_Tag = referenceData.m_Tag;

    // The source's sequence is read before any list is cleared, so copying an object onto itself
    // keeps its steps.
    List<VisualEffectDataBase> fullList = referenceData.GetFullList();
    foreach (KeyValuePair<string, System.Collections.IList> entry in m_dataListLookup) {
      entry.Value.Clear();
    }
    for (int i = 0; i < fullList.Count; ++i) {
      VisualEffectDataBase v = fullList[i];
      if (m_dataListLookup.ContainsKey(v.m_EffectType)) {
          // A new step of the same class copied from the source's; types missing from the lookup
          // are dropped.
          m_dataListLookup[v.m_EffectType].Add(VisualEffectDataFactory.CreateVisualEffectData(v.m_EffectType, v));
      }
    }

    m_dataIndices = referenceData.DataIndicesCopy;
  }

  //--------------------------------------------------------------------------
  public List<VisualEffectDataBase> GetFullList(){
    List<VisualEffectDataBase> returnList = new List<VisualEffectDataBase>();

    Dictionary<string, int> typeCountMap = new Dictionary<string, int>();
    for (int i = 0; i < m_dataIndices.Count; ++i) {
      string type = m_dataIndices[i];

      // Counts occurrences: the index [Spawn, Audio, Spawn] yields Spawn item 0, Audio item 0,
      // then Spawn item 1.
      if (!typeCountMap.ContainsKey(type)) {
        typeCountMap.Add(type, 0);
      } else {
        typeCountMap[type]++;
      }

      // Unknown type names are still counted but add nothing.
      if (!m_dataListLookup.ContainsKey(type)) {
        continue;
      }

      // An index naming more steps of a type than its list holds throws here.
      returnList.Add(m_dataListLookup[type][typeCountMap[type]] as VisualEffectDataBase);
    }

    return returnList;
  }
  #endregion

  //--------------------------------------------------------------------------
  public void UpdateList(List<VisualEffectDataBase> fullList){
    if (fullList == null) {
      return;
    }

    foreach(KeyValuePair<string, System.Collections.IList> data in m_dataListLookup){
      data.Value.Clear();
    }

    // The index is rebuilt in the order of fullList.
    m_dataIndices.Clear();

    for (int i = 0; i < fullList.Count; ++i) {
      VisualEffectDataBase vfx = fullList[i];

      // Nulls and unknown types are left out of both the lists and the index, keeping them
      // aligned.
      if (vfx == null || !m_dataListLookup.ContainsKey(vfx.m_EffectType)) {
        continue;
      }

      // Items are stored by reference, not copied.
      m_dataListLookup[vfx.m_EffectType].Add(vfx);
      m_dataIndices.Add(vfx.m_EffectType);
    }
  }

  //--------------------------------------------------------------------------
  private void AddonInit(){
    // With "Spawn" from Init these make seven names, which must equal the m_EffectType values and
    // factory suffixes; Add throws on a repeat, so this runs once per new lookup.
    m_dataListLookup.Add("SpawnHUD", m_spawnHUDData);
    m_dataListLookup.Add("SpeechBubble", m_speechBubbleData);
    m_dataListLookup.Add("Audio", m_audioData);
    m_dataListLookup.Add("Animation", m_animData);
    m_dataListLookup.Add("Camera", m_cameraData);
    m_dataListLookup.Add("TimeScale", m_timeScaleData);
  }
  #endregion
}
