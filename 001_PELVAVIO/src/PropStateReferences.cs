/*
 * Container asset for prop state entries: UpdateList keeps only the PropStateData items of the
 * given list, and GetDataList returns that list for ReferencesBase to index by name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

//================================================================================
[Serializable]
public class PropStateReferences : ReferencesBase
{
  #region Variables

  [SerializeField]
  private List<PropStateData> m_propData;

  #endregion

  //--------------------------------------------------------------------------
  public PropStateReferences ()
  {
  }

  #region Overrides

  //--------------------------------------------------------------------------
  public override void UpdateList (System.Collections.IList dataList)
  {
    // Replaced on each call; nulls and other types are skipped because the type test fails for
    // them.
    m_propData = new List<PropStateData> ();

    for (int i = 0; i < dataList.Count; ++i)
    {
      if (dataList [i] is PropStateData) {
        m_propData.Add (dataList [i] as PropStateData);
      } //if
    } //for
  }

  //--------------------------------------------------------------------------
  public override System.Collections.IList GetDataList ()
  {
    return m_propData;
  }

  #endregion
}
