/*
 * An asset holding the palette as a list of ColorData. UpdateList replaces that list with only the
 * ColorData items it is given, and GetDataList returns the same list instance. Lookups go by the
 * stored m_Index (GetDataByIndex) or by m_ObjectName (TryGetData), and each returns the first
 * match.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorReferences : ReferencesBase
{
    [SerializeField] List<ColorData> m_colorDatas;

    public List<ColorData> m_ColorDatas{
        get {
            return m_colorDatas;
        }
    }

    public override void UpdateList(IList dataList)
    {
        // A new list is built, so other types in dataList are dropped without notice.
        m_colorDatas = new List<ColorData>();

        for (int i = 0; i < dataList.Count; ++i) {
            if (dataList[i] is ColorData) {
                m_colorDatas.Add(dataList[i] as ColorData);
            }
        }
    }

    public override IList GetDataList()
    {
        return m_colorDatas;
    }

    /// <summary>
    /// Matches the m_Index field, not the list position: with entries whose m_Index values are 3
    /// and 7, passing 7 returns the second and passing 1 returns null.
    /// </summary>
    public ColorData GetDataByIndex(int index){
        for (int i = 0; i < m_colorDatas.Count; i++){
            if(m_colorDatas[i] == null || m_colorDatas[i].m_Index != index ){
                continue; 
            }
            return m_colorDatas[i];
        }
        return null;
    }

    public bool TryGetData(string identifier, out ColorData data)
    {
        foreach(ColorData i in m_colorDatas)
        {
            // An exact, case-sensitive comparison of the name.
            if(!i.m_ObjectName.Equals(identifier))
                continue;

            data = i;
            return true;
        }

        data = null;
        return false;
    }
}
