/*
 * Delegates that change a clan's score by scoreChange and report the result as a
 * FetchClanRequestError and a text.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public delegate void UpdateClanContributionCallback(FetchClanRequestError error, string errorText);
    public delegate void UpdateClanContributionRequest(string clanId, int scoreChange, UpdateClanContributionCallback submitScoreCallback);
}
