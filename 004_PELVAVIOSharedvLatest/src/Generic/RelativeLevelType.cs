/*
 * Ways a level can be set: as an exact level, or relative to the player, progression or team
 * power.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum RelativeLevelType
    {
        ExactLevel,
        RelativeToPlayer,
        RelativeToProgression,
        RelativeToTeamPower
    }
}
