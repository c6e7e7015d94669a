/// <summary>
/// Records whether a tutorial was not shown (0) or shown once (1).
/// </summary>
public enum TutorialShowState
{
    NotShown = 0,
    ShownOnce = 1
}
