using System;

/// <summary>
/// Inspector entry of the news summary: which card prefab shows news of a type.
/// </summary>
[Serializable]
public class NewsSummaryElementMapping
{
    public NewsSummaryElementType m_Type;
    public NewsSummaryCard m_Prefab;
}
