/*
 * Holds the result codes of a token fetch, with None and Running placed after the errors, and the
 * fetcher's login mode.
 */
namespace Assets.Scripts.Infrastructure.Hatch
{
    public enum HatchTokenFetchError
    {
        ErrorInvalidParameters,
        ErrorPlayerNotFound,
        ErrorPlayerDeleted,
        ErrorNotAvailable,
        ErrorNetworkFailure,
        ErrorSessionAlreadyInitialized,
        ErrorOtherReason,

        None,
        Running
    }

    public enum HatchTokenRetriverState
    {
        Default,
        FacebookLogin
    }
}
