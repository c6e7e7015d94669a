/*
 * Tracks a UI scene's loading lifecycle; StartLoadingBlocking is declared last, so it has the
 * highest value.
 */
namespace Chimera.UI
{
    public enum UILoadingState
    {
        NotLoaded,
        StartLoading,
        Loading,
        Loaded,
        StartUnloading,
        Unloading,

        StartLoadingBlocking
    }
}
