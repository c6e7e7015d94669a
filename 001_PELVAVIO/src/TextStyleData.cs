/*
 * A serializable text style entry: a font reference by GUID and path, the font style, the size,
 * the minimum best-fit size and the line spacing, defaulting to 24, 12 and 1. CopyData copies the
 * base fields and then each style field, and the copy constructor uses it.
 */
using System;
using UnityEngine;

[Serializable]
public class TextStyleData : StringData
{
    public FontStyle m_FontStyle;
    public string m_FontGUID = string.Empty;
    /// <summary>
    /// This value is passed to TextStyleReferencesAccessor.LoadingFunc; the loader installed there
    /// uses only the file name without its extension.
    /// </summary>
    public string m_FontPath = string.Empty;

    public int m_FontSize = 24;
    public int m_MinSize = 12;
    public float m_LineSpacing = 1f;

    public TextStyleData()
    {

    }

    public TextStyleData(int index, string objectName) : base (index, objectName)
    {

    }

    public TextStyleData(TextStyleData textStyleData)
    {
        CopyData(textStyleData);
    }

    public override void CopyData(StringData data)
    {
        base.CopyData(data);

        TextStyleData styleData = data as TextStyleData;
        m_FontGUID = styleData.m_FontGUID;
        m_FontPath = styleData.m_FontPath;

        m_FontStyle = styleData.m_FontStyle;
        m_FontSize = styleData.m_FontSize;
        m_MinSize = styleData.m_MinSize;
        m_LineSpacing = styleData.m_LineSpacing;
    }
}
