/*
 * Base record of an index and an object name that sorts by name. CopyData is the virtual hook
 * every subclass extends, so one call copies each level of fields down the inheritance chain.
 */
using System;

//================================================================================
[Serializable]
public class StringData : IComparable {
  #region Variables

  public int m_Index;
  public string m_ObjectName = string.Empty;

  #endregion

  #region Methods

  //--------------------------------------------------------------------------
  public StringData () {

  }

  //--------------------------------------------------------------------------
  public StringData (int index, string objectName) {
    m_Index = index;
    m_ObjectName = objectName;
  }

  //--------------------------------------------------------------------------
  public StringData (StringData data) {
    // A virtual call from a constructor runs the most derived override before that subclass's
    // constructor body has run.
    CopyData (data);
  }

  //--------------------------------------------------------------------------
  public virtual void CopyData (StringData data) {
    m_Index = data.m_Index;
    m_ObjectName = data.m_ObjectName;
  }

  //--------------------------------------------------------------------------
  public int CompareTo(object obj) {
    StringData other = obj as StringData;
    // Uses the culture-aware string comparison; a non-StringData argument or a null name on either
    // side throws.
    return m_ObjectName.CompareTo (other.m_ObjectName);
  }

  #endregion
}
