/*
 * Delegates for a clan removal request that takes a clan id and reports its result to the callback
 * as an error code and a text.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public delegate void RemoveClanCallback(RemoveClanRequestError error, string errorText);
    public delegate void RemoveClanRequest(string clanId, RemoveClanCallback submitScoreCallback);
}
