/*
 * A serializable, named group of text styles. The parameterless constructor makes it index 0 with
 * the name "Default". CopyData deep-copies the style list by building a new TextStyleData for each
 * entry, so edits to the copy leave the source's styles unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TextStyleRegion : StringData
{
    public List<TextStyleData> m_TextStyleDatas = new List<TextStyleData>();

    public TextStyleRegion()
    {
        m_Index = 0;
        m_ObjectName = "Default";
    }

    public TextStyleRegion(int index, string objectName) : base (index, objectName)
    {

    }

    public TextStyleRegion(TextStyleRegion textStyleRegion)
    {
        CopyData(textStyleRegion);
    }

    public override void CopyData(StringData data)
    {
        base.CopyData(data);

        TextStyleRegion regionData = data as TextStyleRegion;
        
        // A fresh list is created so the copy never shares a list instance with the source.
        m_TextStyleDatas = new List<TextStyleData>();

        for (int i = 0; i < regionData.m_TextStyleDatas.Count; ++i)
        {
            m_TextStyleDatas.Add(new TextStyleData(regionData.m_TextStyleDatas[i]));
        }
    }
}
