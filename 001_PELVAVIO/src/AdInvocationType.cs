/// <summary>
/// Names three ways an advertisement can be invoked or displayed.
/// </summary>
public enum AdInvocationType
{
    NormalizedScreenCoordinates,
    FullScreen,
    RenderAbleContent
}
