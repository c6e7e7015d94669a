/// <summary>
/// Names the kinds of entry a news summary can show, such as offers and events.
/// </summary>
public enum NewsSummaryElementType
{
    None,
    Offer,
    EventOngoing,
    EventUpcoming,
    Feature,
    Content,
    CytavikMessage,
    StoryReminder
}
