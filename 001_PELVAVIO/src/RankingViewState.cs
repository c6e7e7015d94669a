using System;

/// <summary>
/// This enum is used for the display mode of the ranking view
/// </summary>
[Serializable]
public enum RankingViewState
{
    /// <summary>
    /// Players is 0 and therefore the default display mode.
    /// </summary>
    Players,
    Clans,
}
