/*
 * Container asset for audio entries: UpdateList replaces the serialized list with the
 * AudioAssetData items from any list, and GetDataList hands that same list to ReferencesBase for
 * name lookups.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//================================================================================
[Serializable]
public class AudioAssetReferences : ReferencesBase
{
  [SerializeField]
  private List<AudioAssetData> m_audioDatas;

  //--------------------------------------------------------------------------
  public AudioAssetReferences ()
  {
  }

  //--------------------------------------------------------------------------
  public override void UpdateList (System.Collections.IList dataList)
  {
    // A new list on every call drops earlier entries; nulls and items of other types fail the type
    // test and are skipped.
    m_audioDatas = new List<AudioAssetData> ();

    for (int i = 0; i < dataList.Count; ++i)
    {
      if (dataList [i] is AudioAssetData) {
        m_audioDatas.Add (dataList [i] as AudioAssetData);
      } //if
    } //for
  }

  //--------------------------------------------------------------------------
  public override System.Collections.IList GetDataList ()
  {
    return m_audioDatas;
  }
}
