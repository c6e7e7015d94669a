using System;
using PELVAVIO.Shared.vLatest.SharedGameData;

/// <summary>
/// One gathered news item: what its card shows (image, optional timer, comment) and what the
/// check-out button does. The card prefab comes from the mapping for the news type; without a
/// mapping there is no prefab and no card is built.
/// </summary>
public class NewsSummaryElement
{
    public NewsSummaryElementType Type { get; private set; }
    public NewsSummaryCard Prefab { get; private set; }

    public string AssetProviderId { get; set; }
    public string AssetId { get; set; }
    public TimerSharedGameData Timer { get; set; }
    public string CommentLocaId { get; set; }
    public Action CheckOutAction { get; set; }

    public NewsSummaryElement(NewsSummaryElementMapping mapping)
    {
        if (mapping != null)
        {
            Type = mapping.m_Type;
            Prefab = mapping.m_Prefab;
        }
    }
}
