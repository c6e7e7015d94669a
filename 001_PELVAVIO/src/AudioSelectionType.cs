/// <summary>
/// Describes the possible audio source selection button.
/// </summary>
public enum AudioSelectionType
{
    /// <summary>
    /// Selects one audio source from the rotation list.
    /// </summary>
    Random,
    /// <summary>
    /// Iterates all over the audio sources from the rotation list and replays
    /// them from begin after all sources were played.
    /// </summary>
    Cycle,
    /// <summary>
    /// Selects one audio source from the rotation list according to the specified weights.
    /// If the specified weights are invalid, random mode is selected.
    /// </summary>
    Weighted
}
