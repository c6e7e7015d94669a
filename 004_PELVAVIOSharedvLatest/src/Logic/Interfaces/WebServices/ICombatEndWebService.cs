/*
 * Ends a combat for a mission, difficulty and flocker ids, delivering the result through a
 * callback rather than a return value.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;

namespace PELVAVIO.Shared.vLatest.Logic.Interfaces.WebServices
{
    public interface ICombatEndWebService
    {
        void EndCombat(String missionBalancingId, int difficultyLevel, List<int> flockerUniqueIdList, Action<CombatEndSharedDataObject> callback);
    }
}
