/*
 * Delegates for submitting a score for a level name and a social id; the callback receives an
 * error, a text and a score.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public delegate void SubmitScoreCallback(LeagueRequestError error, string errorText, long score);
    public delegate void SubmitScoreRequest(string levelName, string socialId, long score, SubmitScoreCallback submitScoreCallback);
}
