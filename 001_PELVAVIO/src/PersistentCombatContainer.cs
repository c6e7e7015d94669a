/*
 * Holds the state needed to resume a combat: the combat start data, the remaining flocker health,
 * the number of waves already solved, and a ForcedTeamPower value assigned separately.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

/// <summary>
/// Flocker darebee positions, health and completed rounds
/// </summary>
public class PersistentCombatContainer
{
    /// <summary>
    /// Leaving out the optional arguments gives health -1 and zero solved waves. ForcedTeamPower
    /// stays 0 until it is assigned.
    /// </summary>
    public PersistentCombatContainer(CombatStartSharedDataObject combatStartSharedDataObject, float flockerHealth = -1, int solvedWaves = 0)
    {
        SolvedWaves = solvedWaves;
        CombatStartSharedDataObject = combatStartSharedDataObject;
        FlockerHealth = flockerHealth;
    }
    public CombatStartSharedDataObject CombatStartSharedDataObject { get; set; }
    public float FlockerHealth { get; set; }
    public int SolvedWaves { get; set; }
    public int ForcedTeamPower { get; set; }
}
