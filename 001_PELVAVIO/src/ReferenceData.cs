/*
 * Adds a guid string to StringData's index and name. Copying runs StringData's part first, then
 * takes the guid.
 */
using UnityEngine;

//================================================================================
[System.Serializable]
public class ReferenceData : StringData {

  #region Variables

  public string m_Guid = string.Empty;

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public ReferenceData () : base () {
  }

  //--------------------------------------------------------------------------
  public ReferenceData (int index, string objectName, string guid) : base (index, objectName) {
    m_Guid = guid;
  }

  //--------------------------------------------------------------------------
  public ReferenceData (ReferenceData data) {
    // CopyData is virtual, so for a derived object the most derived override runs here.
    CopyData (data);
  }

  #region Overrides

  //--------------------------------------------------------------------------
  public override void CopyData (StringData data) {
    base.CopyData (data);

    // A source that is a plain StringData yields null here, and the next line then throws.
    ReferenceData referenceData = data as ReferenceData;
    m_Guid = referenceData.m_Guid;
  }

  #endregion

  #endregion
}
