/*
 * Reference data listing props and the state each should take. Each entry keeps a prop name, a
 * state name and a runtime script reference that serialization leaves out. CopyData copies the
 * base fields, then fills the entry list with new entry objects that still point to the same
 * script instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//================================================================================
[Serializable]
public class PropStateData : ReferenceData
{
  #region Variable

  public List<PropStateEntry> m_propEntries = new List<PropStateEntry>();

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public PropStateData (int index, string objectName, string guid)
      : base (index, objectName, guid)
  {
  }

  //--------------------------------------------------------------------------
  public PropStateData ()
  {

  }

  //--------------------------------------------------------------------------
  public PropStateData (PropStateData data)
  {
    CopyData (data);
  }

  //--------------------------------------------------------------------------
  public override void CopyData (StringData data)
  {
    base.CopyData(data);
    PropStateData other = data as PropStateData;

    if (other == null) {
      return;
    } //if

    // The existing list object is kept and refilled with new entries, so the copy shares no entry
    // objects with its source.
    m_propEntries.Clear ();
    for (int i = 0; i < other.m_propEntries.Count; ++i) {
      m_propEntries.Add (new PropStateEntry (other.m_propEntries[i]));
    } //for
  }

  #endregion
}

//--------------------------------------------------------------------------
[System.Serializable]
public class PropStateEntry
{
  /// <summary>
  /// Serialization skips this field, so an entry that was loaded from data has it null until code
  /// assigns it.
  /// </summary>
  [System.NonSerialized]
  public PropStateSetter m_propScript;
  public string m_propName;
  public string m_stateName;

  //--------------------------------------------------------------------------
  public PropStateEntry()
  {
    m_propName = string.Empty;
    m_stateName = string.Empty;
    m_propScript = null;
  }

  //--------------------------------------------------------------------------
  public PropStateEntry(string propPath, string stateName, PropStateSetter propScript)
  {
    // The name field stores whatever path the caller passes.
    m_propName = propPath;
    m_stateName = stateName;
    m_propScript = propScript;
  }

  //--------------------------------------------------------------------------
  public PropStateEntry(PropStateEntry toCopyFrom)
  {
    m_propName = toCopyFrom.m_propName;
    m_stateName = toCopyFrom.m_stateName;
    // The script reference is shared, not duplicated.
    m_propScript = toCopyFrom.m_propScript;
  }
}
