/*
 * Abstract asset base that looks up reference data by object name in a list owned by a subclass.
 * Subclasses expose the list through GetDataList and replace it through UpdateList. TryGetData
 * builds a name-keyed dictionary from that list on its first call and answers every later call
 * from it.
 */
using UnityEngine;

//================================================================================
[System.Serializable]
public abstract class ReferencesBase : ScriptableObject {

  #region Variables

  /// <summary>
  /// Private without SerializeField, so it is not saved and is rebuilt on the first lookup; nothing
  /// in this class resets it afterwards.
  /// </summary>
  private System.Collections.Generic.Dictionary<string, ReferenceData> m_dataContainer;

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public bool TryGetData <DataType> (string dataIdent, out DataType data) where DataType : ReferenceData {
    data = null;

    // Initialize does not use its type argument: every ReferenceData item in the list is indexed,
    // whatever DataType is.
    if (m_dataContainer == null)
      Initialize <DataType> (GetDataList ());

    ReferenceData referenceData;
    // The key is the object name; a name stored under a different data type returns false with
    // data left null.
    if (m_dataContainer.TryGetValue(dataIdent, out referenceData)) { 
      if (referenceData is DataType){
        data = referenceData as DataType;
        return true;
      } //if
    } //if

    return false;
  }

  //--------------------------------------------------------------------------
  private void Initialize <DataType> (System.Collections.IList dataList) where DataType : ReferenceData {
    m_dataContainer = new System.Collections.Generic.Dictionary<string, ReferenceData> ();

    for (int i = 0; i < dataList.Count; ++i) {
      if (dataList [i] is ReferenceData) {
        ReferenceData referenceData = dataList [i] as ReferenceData;
        // Dictionary.Add throws on a repeated or null name, so names in the list must be unique
        // and set.
        m_dataContainer.Add (referenceData.m_ObjectName, referenceData);
      } //if
    } //for
  }

  //--------------------------------------------------------------------------
  public abstract void UpdateList (System.Collections.IList dataList);

  //--------------------------------------------------------------------------
  public abstract System.Collections.IList GetDataList ();

  #endregion
}
