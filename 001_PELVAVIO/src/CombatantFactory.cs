/*
 * Creates combatant data models. Each method constructs the matching type, calls Init with the
 * given source data and returns it, so callers always receive an initialized model.
 */
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

public static class CombatantFactory
{
    /// <summary>
    /// Accepts any ICharacter, the most general of the three sources.
    /// </summary>
    public static BaseCombatantData CreateBaseCombatantData(ICharacter dataObject)
    {
        BaseCombatantData combatantData = new BaseCombatantData();
        combatantData.Init(dataObject);
        return combatantData;
    }
    public static FlockerCombatantData CreateFlockerCombatantData(FlockerSharedGameData flocker)
    {
        FlockerCombatantData combatantData = new FlockerCombatantData();
        combatantData.Init(flocker);
        return combatantData;
    }

    public static PigCombatantData CreatePigCombatantData(PigGameData pig)
    {
        PigCombatantData combatantData = new PigCombatantData();
        combatantData.Init(pig);
        return combatantData;
    }
}
