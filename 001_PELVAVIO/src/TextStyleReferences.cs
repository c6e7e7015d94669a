/*
 * An asset holding text styles grouped into regions. m_UsedRegionIndex is serialized and picks the
 * region applied at runtime; m_SelectedRegionIndex is not serialized and picks the region that
 * UpdateList and GetDataList work on. Both store a region's m_Index, which the accessor turns into
 * a list position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextStyleReferences : ReferencesBase
{
    [SerializeField]
    public int m_UsedRegionIndex;
    [System.NonSerialized]
    public int m_SelectedRegionIndex;

    [SerializeField]
    public List<TextStyleRegion> m_TextStyleRegions;

    /// <summary>
    /// Seeds one default region so that position 0 exists in a new asset.
    /// </summary>
    public TextStyleReferences()
    {
        m_TextStyleRegions = new List<TextStyleRegion>();
        m_TextStyleRegions.Add(new TextStyleRegion());
    }

    public override void UpdateList(IList dataList)
    {
        int regionIndex = TextStyleReferencesAccessor.GetSelectedRegionIndex();
        // Clears and refills the existing list, so a list obtained earlier from GetDataList sees
        // the new contents.
        m_TextStyleRegions[regionIndex].m_TextStyleDatas.Clear();

        for (int i = 0; i < dataList.Count; ++i)
        {
            if (dataList[i] is TextStyleData)
            {
                m_TextStyleRegions[regionIndex].m_TextStyleDatas.Add(dataList[i] as TextStyleData);
            }
        }
    }

    public override IList GetDataList()
    {
        return m_TextStyleRegions[TextStyleReferencesAccessor.GetSelectedRegionIndex()].m_TextStyleDatas;
    }
}
