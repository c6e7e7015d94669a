/// <summary>
/// Reports a completed level, given by its id, for app attribution.
/// </summary>
public interface IAppAttribution
{
    void TrackCompletedLevel(string id);
}
