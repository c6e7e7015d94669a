/*
 * Starts a combat for a mission, difficulty and flocker ids; the outcome arrives through the
 * callback, not a return value.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.WebServices
{
    public interface ICombatStartWebService
    {
        void StartCombat(String missionBalancingId, int difficultyLevel, List<int> flockerUniqueIdList, Action<CombatStartSharedDataObject> callback);
    }
}
