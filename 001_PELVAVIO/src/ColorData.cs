/*
 * A serializable palette entry made of StringData's index and name plus a Color32 that defaults to
 * white. CopyData copies the base fields and then the color, and the copy constructor goes through
 * it.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorData : StringData
{
    public Color32 m_Color = Color.white;

    public ColorData()
    {

    }

    public ColorData(int index, string objectName) : base(index, objectName)
    {

    }

    public ColorData(ColorData data)
    {
        CopyData(data);
    }

    public override void CopyData(StringData data)
    {
        base.CopyData(data);

        ColorData colorData = data as ColorData;
        m_Color = colorData.m_Color;
    }
}
