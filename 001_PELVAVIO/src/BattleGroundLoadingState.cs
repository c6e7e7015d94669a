/// <summary>
/// Tracks whether a battleground is loading or loaded, from web or cache, or already loaded this
/// session.
/// </summary>
public enum BattleGroundLoadingState
{
    NotLoaded,
    LoadingFromWeb,
    LoadedFromWeb,
    LoadingFromCache,
    LoadedFromCache,
    LoadedOnceThisSession
}
