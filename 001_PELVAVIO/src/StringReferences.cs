/*
 * Container asset for plain name records, using the same list contract as the other ReferencesBase
 * subclasses.
 */
using System.Collections.Generic;
using UnityEngine;

//================================================================================
public class StringReferences : ReferencesBase {

  #region Variables

  [SerializeField]
  private List <StringData> m_stringDatas;

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public StringReferences () {
  }

  #region Overrides

  //--------------------------------------------------------------------------
  public override void UpdateList (System.Collections.IList dataList) {
    m_stringDatas = new List<StringData> ();

    for (int i = 0; i < dataList.Count; ++i) {
      // Any StringData subtype passes this test, but ReferencesBase indexes only the items that
      // are ReferenceData, so plain StringData items stay out of TryGetData's reach.
      if (dataList [i] is StringData) {
        m_stringDatas.Add (dataList [i] as StringData);
      } //if
    } //for
  }

  //--------------------------------------------------------------------------
  public override System.Collections.IList GetDataList () {
    return m_stringDatas;
  }

  #endregion

  #endregion
}
