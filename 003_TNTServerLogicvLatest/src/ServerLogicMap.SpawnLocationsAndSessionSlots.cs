/*
 * Picks spawn locations and scout targets for a player's map and builds the per-player session
 * slot tables that decide which spawn rules each session uses. Zone and target selection use
 * weighted random draws, and the spawn location helpers narrow balancing rows by zone, blocked
 * names, occupied scouting areas and tags. A location is then chosen by first drawing a random
 * scouting area and then a random location inside it. Session slots are rebuilt from the first
 * session setup whose requirements the player meets, filled per column by min and max rules, and
 * then shuffled with one random permutation per column shared by every slot type.
 * CheckIfSessionSlotsNeedToBeRefilled tells callers when the stored slots or the stored setup name
 * no longer hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace TNTServerLogic.vLatest
{
    public partial class ServerLogicMap
    {

        /// <summary>
        /// Returns a spawn location in the player's current zone for the given target, or null when
        /// the target is null or no candidate row lies in that zone.
        /// </summary>
        SpawnLocationBalancingData CreatePossibleSpawnLocation(PlayerSharedGameData inputPlayer, ScoutTargetBalancingData scoutTarget, List<SpawnLocationBalancingData> possibleSpawnLocationBalancingDatas)
        {
            // Zones.csv: ZoneId
            if (scoutTarget == null)
                return null;

            List<SpawnLocationBalancingData> allPossibleSpawnLocationBalancingDatas = possibleSpawnLocationBalancingDatas;
            List<SpawnLocationBalancingData> possibleSpawnLocationByZoneBalancingDatas = new List<SpawnLocationBalancingData>();
            foreach (SpawnLocationBalancingData spawnLocBalanceData in allPossibleSpawnLocationBalancingDatas)
            {
                SpawnLocationBalancingData localSpawnLocData = spawnLocBalanceData;
                // Only rows whose ZoneId equals the player's CurrentZoneIndex survive; other zones
                // in the candidate list are ignored.
                if (localSpawnLocData.ZoneId == inputPlayer.CurrentZoneIndex)
                {
                    possibleSpawnLocationByZoneBalancingDatas.Add(localSpawnLocData);
                }
            }

            if (possibleSpawnLocationByZoneBalancingDatas.Count == 0)
                return null;

            // Groups the zone's locations by scouting area so the area is drawn first; each area
            // is equally likely, so with area A holding 3 locations and area B holding 1, B's
            // location is picked half the time and each A location one sixth.
            Dictionary<string, List<SpawnLocationBalancingData>> locationsBySoutingArea =
                new Dictionary<string, List<SpawnLocationBalancingData>>();

            foreach (SpawnLocationBalancingData spawnLocData in possibleSpawnLocationByZoneBalancingDatas)
            {
                SpawnLocationBalancingData localSpawnLocData = spawnLocData;
                if (!locationsBySoutingArea.ContainsKey(localSpawnLocData.SoutingAreaId))
                {
                    locationsBySoutingArea.Add(localSpawnLocData.SoutingAreaId, new List<SpawnLocationBalancingData>());
                }
                locationsBySoutingArea[localSpawnLocData.SoutingAreaId].Add(localSpawnLocData);
            }

            // Always true here, since the zone list was checked to be non-empty and every row
            // lands in some group.
            if (locationsBySoutingArea.Count > 0)
            {
                string randomSoutingAreaKey =
                    locationsBySoutingArea.Keys.ToList()[m_random.Next(locationsBySoutingArea.Count)];
                List<SpawnLocationBalancingData> locationsOfRandomSoutingAreaSelected =
                    locationsBySoutingArea[randomSoutingAreaKey];

                // A forced position is honoured only if it lies in the area just drawn; if it is
                // in another area the code falls through to a random location of the drawn area.
                if (!string.IsNullOrEmpty(scoutTarget.ForcedSpawnPosition))
                {
                    foreach (SpawnLocationBalancingData location in locationsOfRandomSoutingAreaSelected)
                    {
                        if (location.NameId == scoutTarget.ForcedSpawnPosition)
                        {
                            return location;
                        }
                    }
                }

                SpawnLocationBalancingData randomSpawnLocation = locationsOfRandomSoutingAreaSelected[m_random.Next(locationsOfRandomSoutingAreaSelected.Count)];
                return randomSpawnLocation;
            }
            else
                return null;
        }

        /// <summary>
        /// Collects each distinct ZoneId from the given rows in first-seen order, so the result has
        /// no duplicates and is empty for an empty input.
        /// </summary>
        List<int> GetValidZoneIndecies(List<SpawnLocationBalancingData> possibleSpawnLocationBalancingDatas)
        {
            List<int> validZoneIndices = new List<int>();

            foreach (SpawnLocationBalancingData data in possibleSpawnLocationBalancingDatas)
            {
                if (!validZoneIndices.Contains(data.ZoneId))
                {
                    validZoneIndices.Add(data.ZoneId);
                }
            }

            return validZoneIndices;
        }

        /// <summary>
        /// Keeps locations whose NameId or any tag equals one of the valid tags; the "random" tag
        /// additionally admits every untagged location.
        /// </summary>
        List<SpawnLocationBalancingData> FilterPositionsByValidTags(
            List<string> validTags,
            List<SpawnLocationBalancingData> possibleSpawnLocationBalancingDatas)
        {
            List<SpawnLocationBalancingData> filteredLocations = new List<SpawnLocationBalancingData>();

            // With no tags to match, the input list itself is returned rather than a new list, so
            // a caller changing the result changes the argument too.
            if (validTags == null || validTags.Count <= 0)
            {
                return possibleSpawnLocationBalancingDatas;
            }

            bool matchesRandom = validTags.Contains("random");

            foreach (SpawnLocationBalancingData location in possibleSpawnLocationBalancingDatas)
            {
                // A tagged location is not admitted by "random" alone; it still needs a name or
                // tag match, which can be a literal "random" tag on the location.
                bool hasMatch = false;

                // check if location either uses "random" tag or has no tags
                if (matchesRandom && (location.Tags == null || location.Tags.Count <= 0))
                {
                    filteredLocations.Add(location);
                }
                else
                {
                    // The break only leaves the inner tag loop, so the outer loop keeps testing
                    // further valid tags after a tag match; the result is the same since hasMatch
                    // stays true.
                    foreach (string validTag in validTags)
                    {
                        // match location name id or locations tags
                        if (validTag == location.NameId)
                        {
                            hasMatch = true;
                            break;
                        }

                        if (location.Tags != null)
                        {
                            foreach (string locationTag in location.Tags)
                            {
                                if (locationTag == validTag)
                                {
                                    hasMatch = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (hasMatch)
                        filteredLocations.Add(location);
                }
            }

            return filteredLocations;
        }

        /// <summary>
        /// Returns candidate locations that are in zones 1 through maxZoneIndex and are not blocked
        /// by the campaign or by an area already holding an active scout target.
        /// </summary>
        List<SpawnLocationBalancingData> GetPossibleSpawnLocationsBeforeScoutSpawning(
            PlayerSharedGameData inputPlayer,
            int maxZoneIndex,
            List<SpawnLocationBalancingData> spawnLocationToCheck)
        {
            List<SpawnLocationBalancingData> possibleSpawnLocationBalancingDatas = new List<SpawnLocationBalancingData>();
            // The campaign helper returns a fresh list, so appending the scout target names here
            // does not alter campaign balancing data.
            List<string> blockedSpawnLocations = GetCampaignBlockedSpawnLocations(inputPlayer);
            blockedSpawnLocations.AddRange(GetCurrentScoutTargetsBlockedList(inputPlayer.ScoutTargets, spawnLocationToCheck));

            foreach (SpawnLocationBalancingData spawnLocationBalancingData in spawnLocationToCheck)
            {
                // Zone 0 and zones above maxZoneIndex are skipped without being added.
                if (spawnLocationBalancingData.ZoneId > maxZoneIndex || spawnLocationBalancingData.ZoneId == 0)
                {
                }
                else if (blockedSpawnLocations.Contains(spawnLocationBalancingData.NameId))
                {
                    // Each match removes only one occurrence of the name, so a name listed once
                    // blocks just the first location with that NameId, while a name listed twice
                    // (for example by both campaign and scout targets) blocks two.
                    blockedSpawnLocations.Remove(spawnLocationBalancingData.NameId);
                }
                else possibleSpawnLocationBalancingDatas.Add(spawnLocationBalancingData);
            }

            return possibleSpawnLocationBalancingDatas;
        }


        /// <summary>
        /// This method evaluates which soutingAreaNameIds are currently blocked by an active scout target
        /// </summary>
        List<string> GetCurrentScoutTargetsBlockedList(List<ScoutTargetSharedGameData> scoutTargets, List<SpawnLocationBalancingData> locationsToFilter)
        {
            // Returns NameIds of the given locations whose zone and scouting area pair already
            // hosts an active scout target, each name at most once.
            List<string> blockedSouttingAreaNameIds = new List<string>();
            // get all currently blocked zone/soutingarea id pairs (zone id is just there for performance reasons)
            Dictionary<int, List<string>> currentlyBlockedZoneSoutingAreaPairs = new Dictionary<int, List<string>>();
            // Every scout target in the list is read, whether scouted or not; only the type and
            // location checks below skip one.
            foreach (ScoutTargetSharedGameData scoutTarget in scoutTargets)
            {
                // Targets without a stored location, and auto-collect or tutorial targets, never
                // occupy an area.
                if (string.IsNullOrEmpty(scoutTarget.Data.SpawnLocationId) ||
                    scoutTarget.BalancingData.MissionType == MissionTemplateType.AutoCollect ||
                    scoutTarget.BalancingData.MissionType == MissionTemplateType.Tutorial)
                {
                    continue;
                }

                // The target's stored location id is resolved to its balancing row to learn its
                // zone and scouting area; an unknown id is logged and skipped.
                SpawnLocationBalancingData spawnLocationBalancingData = m_spawnLocationBalancing.GetBalancingData(scoutTarget.Data.SpawnLocationId);

                if (spawnLocationBalancingData == null)
                {
                    m_logger.Warn(scoutTarget.Data.SpawnLocationId + " could not be received");
                    continue;
                }

                // use queend evaluation that we dont get an exception when the zone id doesnt exist as a key
                if (currentlyBlockedZoneSoutingAreaPairs.ContainsKey(spawnLocationBalancingData.ZoneId)
                    && currentlyBlockedZoneSoutingAreaPairs[spawnLocationBalancingData.ZoneId].Contains(spawnLocationBalancingData.SoutingAreaId))
                {
                    // if the zone/soutingarea is already in the blocked list, just skip
                    continue;
                }

                // The check above already skipped known pairs, so reaching here means the area is
                // new for this zone.
                if (!currentlyBlockedZoneSoutingAreaPairs.ContainsKey(spawnLocationBalancingData.ZoneId))
                {
                    currentlyBlockedZoneSoutingAreaPairs.Add(spawnLocationBalancingData.ZoneId, new List<string>());
                }

                // add soutingarea to blocked list
                currentlyBlockedZoneSoutingAreaPairs[spawnLocationBalancingData.ZoneId].Add(spawnLocationBalancingData.SoutingAreaId);
            }

            // go through loction array of scout targets to check if the location names
            // are blocked by the enlisted locations
            foreach (SpawnLocationBalancingData locationToCheck in locationsToFilter)
            {
                // A location is blocked only when both its zone and its area match, so the same
                // area id in another zone stays free.
                if (currentlyBlockedZoneSoutingAreaPairs.ContainsKey(locationToCheck.ZoneId)
                    && currentlyBlockedZoneSoutingAreaPairs[locationToCheck.ZoneId].Contains(
                        locationToCheck.SoutingAreaId)
                    && !blockedSouttingAreaNameIds.Contains(locationToCheck.NameId))
                {
                    blockedSouttingAreaNameIds.Add(locationToCheck.NameId);
                }
            }

            return blockedSouttingAreaNameIds;
        }


        /// <summary>
        /// Rebuilds the Random and Event session slot tables from the first setup, in provider
        /// order, whose requirements the player meets.
        /// </summary>
        public void RefillSessionSetup(PlayerSharedGameData player, bool shuffle = true)
        {
            SessionSpawnSetupBalancingData sessionSpawnSetupBalancingData = null;

            // Order of the provider's list decides priority: an earlier setup that passes wins
            // even if later ones also pass.
            foreach (var setupBalancingData in m_sessionSpawnSetupBalancingDataProvider.GetBalancingDataList())
            {
                if (m_requirementService.CheckGenericRequirements(player, setupBalancingData.SessionSetupRequirements))
                {
                    sessionSpawnSetupBalancingData = setupBalancingData;
                    break;
                }
            }

            // With no passing setup, nothing in the player data changes, including the stored
            // setup name.
            if (sessionSpawnSetupBalancingData == null)
            {
                m_logger.Error(GetType(), "No valid session setup was found!");
                return;
            }

            // Only the Random and Event tables are rebuilt; any other slot type already stored is
            // left as it is but is still shuffled below.
            RefillSessionSlots(player, sessionSpawnSetupBalancingData, SessionSlotTypes.Random);
            RefillSessionSlots(player, sessionSpawnSetupBalancingData, SessionSlotTypes.Event);

            // shuffle if TRUE (server side)
            if (shuffle)
            {
                // Shuffling runs after both refills so one shared permutation per column moves the
                // rows of both tables together.
                ShuffleSessionSlots(player, sessionSpawnSetupBalancingData);
            }

            // remember our used unique IDs
            player.Data.AppliedSessionSlotSetup = sessionSpawnSetupBalancingData.NameId;
        }

        /// <summary>
        /// Shuffle all SessionSlots by given setup (The Dictionary value index will be shuffled equally!)
        ///
        /// This means that e.g. the first entry in the value list will be shuffled to a different
        /// list location in all Dictionary keys!
        /// 
        /// Old:
        /// Dict[keypos0,value0],Dict[keypos1,value1],Dicht[keypos2,value2]
        /// 
        /// New:
        /// Dict[keypos2,value0],Dict[keypos0,value1],Dicht[keypos1,value2]
        /// 
        /// The goal is to shuffle the entries by saving values into the right list by key (same pairs)
        /// </summary>
        void ShuffleSessionSlots(PlayerSharedGameData playerSharedGameData, SessionSpawnSetupBalancingData sessionSpawnSetupBalancing)
        {
            // Builds one random permutation of row indices per column index and applies it to
            // every slot table the player holds.
            var setupBalancingData = sessionSpawnSetupBalancing;
            var shuffleIndexList = new Dictionary<int, List<int>>();

            // get list with max iterations of one value pair
            for (int index = 0; index < Math.Max(setupBalancingData.EventMarkerSessionSlots.Count, Math.Max(setupBalancingData.RandomMarkerSessionSlots.Count, setupBalancingData.StoryMarkerSessionSlots.Count)); index++)
            {
                // Column count is the largest of the event, random and story slot list lengths, so
                // every column of any table gets a permutation.
                shuffleIndexList.Add(index, new List<int>());
            }

            // create a randomized list of indexes we can use to shuffle entries
            for (int index = 0; index < shuffleIndexList.Count; index++)
            {
                // Each permutation covers 0 to AmountOfSessionSlotIterations - 1, which matches
                // the row count RefillSessionSlots creates.
                for (int i = 0; i < setupBalancingData.AmountOfSessionSlotIterations; i++)
                {
                    shuffleIndexList[index].Add(i);
                }
                // Sorting by a fresh random key per element yields a random order of the row
                // indices, for example 0,1,2 becoming 2,0,1.
                shuffleIndexList[index] = shuffleIndexList[index].OrderBy(c => m_random.Next()).ToList();
            }

            // apply shuffle
            List<SessionSlotTypes> listOfSessionSlots = playerSharedGameData.Data.CurrentAvailableScoutTargetSessionSlots.Keys.ToList();

            // Keys are copied to a list first because the helper assigns a new list into the same
            // dictionary while it is being walked.
            foreach (SessionSlotTypes sessionSlotTypes in listOfSessionSlots)
            {
                ShuffleSessionSlots(sessionSlotTypes, playerSharedGameData.Data.CurrentAvailableScoutTargetSessionSlots, shuffleIndexList);
            }
        }

        /// <summary>
        /// Shuffle all SessionSlots by given setup (specific SessionSlotType, see: ShuffleSessionSlots)
        /// </summary>
        void ShuffleSessionSlots(SessionSlotTypes sessionSlotTypes, Dictionary<SessionSlotTypes, List<SessionSlotsSharedDataObject>> targetDictionary, Dictionary<int, List<int>> shuffleIndexList)
        {
            // Moves each column independently: for column k, the value in row r goes to row
            // perm[k][r] of a fresh table, so rows are reshuffled per column while columns keep
            // their meaning.
            var previousList = targetDictionary[sessionSlotTypes];
            var newList = new List<SessionSlotsSharedDataObject>();

            // clear new shuffle list
            for (int i = 0; i < targetDictionary[sessionSlotTypes].Count; i++)
            {
                // The new table starts with blank ids of the same shape, so columns left unmoved
                // keep an empty id.
                var newSessionSlot = new SessionSlotsSharedDataObject() { UsedSessionSlotBalancingIds = new List<string>() };

                for (int j = 0; j < targetDictionary[sessionSlotTypes][i].UsedSessionSlotBalancingIds.Count; j++)
                {
                    newSessionSlot.UsedSessionSlotBalancingIds.Add("");
                }

                newList.Add(newSessionSlot);
            }

            // apply shuffle
            foreach (KeyValuePair<int, List<int>> pair in shuffleIndexList)
            {
                // pair.Key = SlotSetup index
                // pair.Value = Shuffle setup

                for (int index = 0; index < targetDictionary[sessionSlotTypes].Count; index++)
                {
                    // Columns beyond a row's id list or without a spawn rule entry in that row are
                    // skipped and stay blank.
                    if (pair.Key >= previousList[index].UsedSessionSlotBalancingIds.Count
                        || !previousList[index].SpawnRules.ContainsKey(pair.Key))
                        continue;

                    // The permutation is indexed by row, so the table needs no more rows than the
                    // permutation length or this indexing throws.
                    newList[pair.Value[index]].SpawnRules[pair.Key] = previousList[index].SpawnRules[pair.Key];
                    newList[pair.Value[index]].UsedSessionSlotBalancingIds[pair.Key] = previousList[index].UsedSessionSlotBalancingIds[pair.Key];
                }
            }

            // The shuffled table replaces the old list in the player's dictionary rather than
            // editing it in place.
            targetDictionary[sessionSlotTypes] = newList;
        }

        /// <summary>
        /// Builds a table of AmountOfSessionSlotIterations rows for one slot type, with one column
        /// per slot id in the setup, and stores it for the player.
        /// </summary>
        void RefillSessionSlots(PlayerSharedGameData player,
            SessionSpawnSetupBalancingData sessionSpawnSetupBalancing, SessionSlotTypes slotTypes)
        {
            var setupBalancingData = sessionSpawnSetupBalancing;

            List<string> sessionSlotBalancing = new List<string>();

            // Campaign leaves the slot id list empty, which yields rows with no columns.
            switch (slotTypes)
            {
                case SessionSlotTypes.Random:
                    sessionSlotBalancing = setupBalancingData.RandomMarkerSessionSlots;
                    break;
                case SessionSlotTypes.Event:
                    sessionSlotBalancing = setupBalancingData.EventMarkerSessionSlots;
                    break;
                case SessionSlotTypes.Campaign:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("random");
            }

            // Every row is pre-sized with one blank id per column so the fill step can assign ids
            // by column index.
            List<SessionSlotsSharedDataObject> usedSpawnSetups = new List<SessionSlotsSharedDataObject>();
            for (int i = 0; i < setupBalancingData.AmountOfSessionSlotIterations; i++)
            {
                SessionSlotsSharedDataObject sessionSlotsSharedDataObject = new SessionSlotsSharedDataObject();
                sessionSlotsSharedDataObject.UsedSessionSlotBalancingIds = new List<string>();

                for (int j = 0; j < sessionSlotBalancing.Count; j++)
                {
                    sessionSlotsSharedDataObject.UsedSessionSlotBalancingIds.Add("");
                }

                usedSpawnSetups.Add(sessionSlotsSharedDataObject);
            }

            // Column i is filled from the i-th slot id; the index is passed on so each column
            // writes only its own position in every row.
            for (int i = 0; i < sessionSlotBalancing.Count; i++)
            {
                string currentScoutTargetSessionSlotId = sessionSlotBalancing[i];
                ScoutTargetSessionSlotBalancingData currentScoutTargetSessionSlotData
                    = m_scoutTargetSessionSlotBalancingDataProvider.GetBalancingData(currentScoutTargetSessionSlotId);

                // A slot id without balancing data is logged and its column keeps blank ids and no
                // spawn rules.
                if (currentScoutTargetSessionSlotData == null)
                {
                    m_logger.Error($"could not find ScoutTargetSessionSlotBalancingData {currentScoutTargetSessionSlotId}");
                    continue;
                }

                // Rows are shared across columns, but the occupied-row tracking inside the fill
                // step is per column.
                FillScoutTargetSessionSlotsForType(
                    i,
                    currentScoutTargetSessionSlotData.MinSpawnRulesPerSession,
                    currentScoutTargetSessionSlotData.MaxSpawnRulesPerSession,
                    currentScoutTargetSessionSlotData.SpawnRules,
                    currentScoutTargetSessionSlotData.NameId,
                    usedSpawnSetups);
            }

            // write into the 'CurrentAvailableScoutTargetSessionSlots' list for the player data
            player.Data.CurrentAvailableScoutTargetSessionSlots[slotTypes] = usedSpawnSetups;
        }

        /// <summary>
        /// Fills one column across all rows: min rules first claim rows one entry each, then every
        /// spawn list entry goes to each remaining row until its max count stops it.
        /// </summary>
        void FillScoutTargetSessionSlotsForType(int slotIndex, Dictionary<string, int> minSpawnRules, Dictionary<string, int> maxSpanwRules, List<LootDropTable> spawnList,
            string slotBalancingNameId, List<SessionSlotsSharedDataObject> sessionSlots)
        {
            // Holds how many more rows each min rule still needs; it starts as a copy so the
            // balancing dictionary is not changed.
            Dictionary<string, int> minRuleTrackingDictionary = new Dictionary<string, int>(minSpawnRules);
            // Counts how many rows a spawn list name has already been added to, starting at 0 on
            // its first add.
            Dictionary<string, int> maxRuleTrackingDictionary = new Dictionary<string, int>();
            List<int> occupiedScoutTargetSpawnIndexes = new List<int>();

            // prepare sessionSlots to match array size
            foreach (SessionSlotsSharedDataObject sessionSlot in sessionSlots)
            {
                // Resets this column in every row before filling, so leftover entries from an
                // earlier fill do not remain.
                sessionSlot.SpawnRules[slotIndex] = new List<LootDropTable>();
                sessionSlot.UsedSessionSlotBalancingIds[slotIndex] = slotBalancingNameId;
            }

            // fill with min spawnrules
            foreach (KeyValuePair<string, int> spawnRule in minSpawnRules)
            {
                // For min {"a": 2} and four rows, the first pass gives rows 0 and 1 one "a" entry
                // each and marks them occupied; rows 2 and 3 are skipped because the remaining
                // count is 0, and the second pass finds nothing left.
                for (int i = 0; i < spawnRule.Value; i++)
                {
                    for (int j = 0; j < sessionSlots.Count; j++)
                    {
                        SessionSlotsSharedDataObject sessionSlot = sessionSlots[j];

                        // A row that received a min rule entry gets no other entry in this column,
                        // neither from other min rules nor from the spawn list.
                        if (occupiedScoutTargetSpawnIndexes.Contains(j))
                            continue;

                        if (minRuleTrackingDictionary.ContainsKey(spawnRule.Key) && minRuleTrackingDictionary[spawnRule.Key] > 0)
                        {
                            minRuleTrackingDictionary[spawnRule.Key] = minRuleTrackingDictionary[spawnRule.Key] - 1;
                        }
                        else
                            continue;

                        // Each min rule entry is added with Amount 1, one per row.
                        sessionSlot.SpawnRules[slotIndex].Add(new LootDropTable() { NameId = spawnRule.Key, Amount = 1 });
                        occupiedScoutTargetSpawnIndexes.Add(j);
                    }
                }
            }

            // fill rest with the spawn list entries
            foreach (var spawnEntry in spawnList)
            {
                // loop SessionSlots
                for (int i = 0; i < sessionSlots.Count; i++)
                {
                    SessionSlotsSharedDataObject sessionSlot = sessionSlots[i];

                    if (occupiedScoutTargetSpawnIndexes.Contains(i))
                        continue;

                    // Decrementing here has no effect on whether the entry is added below.
                    if (minRuleTrackingDictionary.ContainsKey(spawnEntry.NameId) && minRuleTrackingDictionary[spawnEntry.NameId] > 0)
                    {
                        minRuleTrackingDictionary[spawnEntry.NameId] = minRuleTrackingDictionary[spawnEntry.NameId] - 1;
                    }

                    // With max {"b": 2} and free rows 2, 3 and 4, row 2 sets the counter to 0 and
                    // gets "b", row 3 raises it to 1 and gets "b", row 4 raises it to 2 and is
                    // skipped; the first row is always filled whatever the max.
                    if (maxRuleTrackingDictionary.ContainsKey(spawnEntry.NameId))
                    {
                        maxRuleTrackingDictionary[spawnEntry.NameId]++;

                        // A name without a max rule is added to every free row.
                        if (maxSpanwRules.ContainsKey(spawnEntry.NameId) &&
                            maxRuleTrackingDictionary[spawnEntry.NameId] >= maxSpanwRules[spawnEntry.NameId])
                        {
                            continue;
                        }
                    }
                    else
                        maxRuleTrackingDictionary[spawnEntry.NameId] = 0;

                    sessionSlot.SpawnRules[slotIndex].Add(spawnEntry);
                }
            }
        }

        /// <summary>
        /// Returns true when the stored table for the slot type is missing or empty, or the stored
        /// setup name is empty, unknown, or no longer passes its requirements.
        /// </summary>
        bool CheckIfSessionSlotsNeedToBeRefilled(PlayerSharedGameData player, SessionSlotTypes slotType)
        {
            if (!player.Data.CurrentAvailableScoutTargetSessionSlots.ContainsKey(slotType) ||
                player.Data.CurrentAvailableScoutTargetSessionSlots[slotType].Count <= 0)
                return true;

            SessionSpawnSetupBalancingData currentSessionSpawnSetupBalancingData = null;
            // Short-circuit order matters: the requirement check runs only after
            // TryGetBalancingData found the setup, so the setup is not null there.
            if (string.IsNullOrEmpty(player.Data.AppliedSessionSlotSetup) ||
                !m_sessionSpawnSetupBalancingDataProvider.TryGetBalancingData(player.Data.AppliedSessionSlotSetup,
                    out currentSessionSpawnSetupBalancingData) ||
                !m_requirementService.CheckGenericRequirements(player,
                    currentSessionSpawnSetupBalancingData.SessionSetupRequirements))
                return true;

            return false;
        }

        /// <summary>
        /// Returns how many more random scout targets may be spawned for the player, never below
        /// zero.
        /// </summary>
        int GetRandomScoutTargetAmountToSpawn(PlayerSharedGameData inputPlayer)
        {
            int randomIconMax;
            int maximum;
            // While the player holds this item, at most one combat target is allowed: with no
            // combat target the result is 1, with one or more it is 0.
            if (m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_unlock_tutorial_random_marker", "") > 0)
            {
                //if random marker unlocked, 

                // number currently spawned random mission
                int noActiveRandomMission = inputPlayer.ScoutTargets.Count(t => t.BalancingData.MissionType == MissionTemplateType.Combat);

                // if 0 random mission currently spawned, spawn ONLY 1 random mission, else spawn 0 random mission
                maximum = Math.Max(1-noActiveRandomMission, 0);
            }
            else
            {
                // Without a configured cap the limit is 3.
                if (!m_globalGamePlayValues.TryGetInt("scout_targets_max_amount", out randomIconMax))
                {
                    randomIconMax = 3;
                }

                int number = 0;
                // Counts unscouted targets other than auto-collect and tutorial; with a cap of 3
                // and one such target the result is 2, and with four it is 0.
                foreach (ScoutTargetSharedGameData target in inputPlayer.ScoutTargets)
                {
                    if (target.BalancingData.MissionType != MissionTemplateType.AutoCollect && target.BalancingData.MissionType != MissionTemplateType.Tutorial)
                    {
                        if (!target.Data.IsScouted)
                            number++;
                    }
                }

                maximum = Math.Max(0, randomIconMax - number);

            }
            return maximum;
        }

        /// <summary>
        /// Picks a zone, makes it the player's current zone, then draws a weighted random target
        /// whose open filters include that zone's filter.
        /// </summary>
        ScoutTargetBalancingData GetRandomScoutTarget(PlayerSharedGameData inputPlayer, List<int> possibleZoneIndicies)
        {
            List<string> openFilters = new List<string>();
            // GetNextZoneIndex returns -1 only when no zone had a weight, for example with an
            // empty zone list.
            int nextIndex = GetNextZoneIndex(inputPlayer, possibleZoneIndicies);
            if (nextIndex == -1)
            {
                // Most likely there are no available maps in this game mode
                return null;
            }

            // The player's current zone changes here even if no target is found afterward.
            inputPlayer.SetCurrentZoneAndRegion(nextIndex, m_regionBalancing);


            // The filter uses a two-digit zone index, so zone 3 becomes "zone_03".
            openFilters.Add("zone_" + nextIndex.ToString("00"));


            List<ScoutTargetBalancingData> possibleRandomMarkerSpawnTargetData =
                m_scoutTargetBalancing.GetBalancingDataList();


            List<ScoutTargetBalancingData> possibleTargets = new List<ScoutTargetBalancingData>();
            float weightSum = 0;
            foreach (ScoutTargetBalancingData target in possibleRandomMarkerSpawnTargetData)
            {
                // Auto-collect, tutorial and sub-mission targets are never drawn here.
                if (target.MissionType == MissionTemplateType.AutoCollect || target.MissionType == MissionTemplateType.Tutorial || target.MissionType == MissionTemplateType.SubMission)
                    continue;

                if (target.OpenFilters == null)
                    continue;

                bool hasOpenFilters = false;

                foreach (string filter in target.OpenFilters)
                {
                    if (openFilters.Contains(filter))
                    {
                        hasOpenFilters = true;
                        break;
                    }
                }
                if (!hasOpenFilters)
                    continue;

                // check Copaign+task progression requirements
                if (!m_requirementService.CheckGenericRequirements(inputPlayer, target.OpenRequirements))
                    continue;


                // Weights are summed only over targets that passed every check, so the draw below
                // covers just those.
                weightSum += target.Weight;
                possibleTargets.Add(target);
            }

            // The roll lies in [0, weightSum); with weights 2 and 3 and a roll of 2.5, subtracting
            // 2 leaves 0.5 and subtracting 3 leaves -2.5, so the second target is returned; with
            // no candidates the sum is 0 and null is returned.
            float randomWeight = ((float)m_random.NextDouble()) * weightSum;
            foreach (ScoutTargetBalancingData target in possibleTargets)
            {
                randomWeight -= target.Weight;
                if (randomWeight >= 0)
                    continue;

                return target;
            }

            return null;
        }

        /// <summary>
        /// Draws a zone from the given list by weight: quest zones weigh most, zones listed in the
        /// player's next random marker zones weigh least, the rest in between, using configured
        /// values or defaults 30, 1 and 10.
        /// </summary>
        int GetNextZoneIndex(PlayerSharedGameData inputPlayer, List<int> possibleZoneIndicies)
        {
            int result = -1;
            int unusedZonePosWeight;
            int usedZonePosWeight;
            int questZonePosWeight;
            if (!m_globalGamePlayValues.TryGetInt("scout_marker_spawn_weight_unused", out unusedZonePosWeight))
            {
                unusedZonePosWeight = 10;
            }

            if (!m_globalGamePlayValues.TryGetInt("scout_marker_spawn_weight_used", out usedZonePosWeight))
            {
                usedZonePosWeight = 1;
            }

            if (!m_globalGamePlayValues.TryGetInt("scout_marker_spawn_weight_quest", out questZonePosWeight))
            {
                questZonePosWeight = 30;
            }

            //Check all active tasks for zones they want to add to the list
            List<int> questZoneIndices = new List<int>();
            // Quest zones come from unfinished tasks whose loot adjustments target a quest region,
            // with the zone number taken from the adjustment's filter id.
            foreach (QuestSharedGameData quest in inputPlayer.QuestLog.Quests)
            {
                if (quest == null)
                    continue;

                foreach (TaskSharedGameData task in quest.Tasks)
                {
                    if (task == null)
                        continue;

                    // Finished Task
                    if (task.Data.TriggersDone == task.BalancingData.TargetAmount)
                        continue;

                    // Tasks without adjustments add no zones.
                    if (task.BalancingData.QuestDependentLootAdjustments == null ||
                        task.BalancingData.QuestDependentLootAdjustments.Count == 0)
                        continue;

                    foreach (QuestDependentLootAdjustments adjustment in
                        task.BalancingData.QuestDependentLootAdjustments)
                    {
                        if (adjustment.SpawnObjectType != QuestSpawnObjectType.QuestRegion)
                            continue;

                        int zoneIndex = 0;
                        // A filter id that is not an integer is logged and that adjustment adds no
                        // zone.
                        if (int.TryParse(adjustment.FilterId, out zoneIndex))
                        {
                            questZoneIndices.Add(zoneIndex);
                        }
                        else
                        {
                            m_logger.Error("Unable to parse the filter ID of a quest dependent loot adjustment");
                        }
                    }
                }
            }

            // With zones 1, 2, 3, zone 2 a quest zone and zone 3 in the player's next random
            // marker list, the defaults give weights 10, 30 and 1, summing to 41.
            Dictionary<int, int> possibleWeights = new Dictionary<int, int>();
            int weightSum = 0;
            foreach (int zoneIndex in possibleZoneIndicies)
            {
                // Quest weight takes priority over the marker list check.
                bool isQuest = questZoneIndices.Contains(zoneIndex);
                bool isFresh = inputPlayer.Data.NextRandomMarkerZoneIndicies.Contains(zoneIndex);
                if (isQuest)
                {
                    possibleWeights[zoneIndex] = questZonePosWeight;
                }
                else
                {
                    if (isFresh)
                    {
                        possibleWeights[zoneIndex] = usedZonePosWeight;
                    }
                    else
                    {
                        possibleWeights[zoneIndex] = unusedZonePosWeight;
                    }
                }

                weightSum += possibleWeights[zoneIndex];
            }

            // Same subtraction draw as for targets; with the 41 sum above a roll of 12 passes zone
            // 1 at 2 and falls below zero at zone 2.
            float randomWeight = ((float)m_random.NextDouble()) * weightSum;
            foreach (KeyValuePair<int, int> pair in possibleWeights)
            {
                randomWeight -= pair.Value;
                if (randomWeight >= 0)
                    continue;

                result = pair.Key;
                break;
            }
            return result;
        }

        /// <summary>
        /// Returns a free spawn location for the target in the first zone of the player's next
        /// random marker zones, or null when the target is null or nothing survives the blocking
        /// and tag filters.
        /// </summary>
        SpawnLocationBalancingData CreatePossibleRootList(PlayerSharedGameData inputPlayer, ScoutTargetBalancingData scoutTarget)
        {
            // Zones.csv: ZoneId
            if (scoutTarget == null)
                return null;

            // Unlike CreatePossibleSpawnLocation, this reads all spawn location rows from
            // balancing rather than a caller-given list.
            List<SpawnLocationBalancingData> allPossibleSpawnLocationBalancingDatas = m_spawnLocationBalancing.GetBalancingDataList();
            List<SpawnLocationBalancingData> possibleSpawnLocationByZoneBalancingDatas = new List<SpawnLocationBalancingData>();
            foreach (SpawnLocationBalancingData spawnLocBalanceData in allPossibleSpawnLocationBalancingDatas)
            {
                SpawnLocationBalancingData localSpawnLocData = spawnLocBalanceData;
                // Expects the player's next random marker zone list to have at least one entry,
                // since only its first entry is read.
                if (localSpawnLocData.ZoneId == inputPlayer.Data.NextRandomMarkerZoneIndicies[0])
                {
                    possibleSpawnLocationByZoneBalancingDatas.Add(localSpawnLocData);
                }
            }

            if (possibleSpawnLocationByZoneBalancingDatas.Count == 0)
                return null;

            // remove taken areas / locations from active random objective spawns
            List<string> currentBlockedSpawnPositions = GetCampaignBlockedSpawnLocations(inputPlayer);

            // Every location in the zone sharing a scouting area with an active scout target's
            // location is blocked; only the area id is compared here, not the zone.
            foreach (ScoutTargetSharedGameData scoutTargetSharedGameData in inputPlayer.ScoutTargets)
            {
                if (string.IsNullOrEmpty(scoutTargetSharedGameData.Data.SpawnLocationId) ||
                    scoutTargetSharedGameData.BalancingData.MissionType == MissionTemplateType.AutoCollect ||
                    scoutTargetSharedGameData.BalancingData.MissionType == MissionTemplateType.Tutorial)
                {
                    continue;
                }

                SpawnLocationBalancingData spawnLocationBalancingData =
                    m_spawnLocationBalancing.GetBalancingData(scoutTargetSharedGameData.Data.SpawnLocationId);

                if (spawnLocationBalancingData == null)
                {
                    m_logger.Warn(scoutTargetSharedGameData.Data.SpawnLocationId + " could not be received");
                    continue;
                }

                foreach (SpawnLocationBalancingData spawnLocationBalancingDatum in
                    possibleSpawnLocationByZoneBalancingDatas)
                {
                    SpawnLocationBalancingData localSpawnLocData = spawnLocationBalancingDatum;
                    // The Contains check keeps each blocked name listed once.
                    if (localSpawnLocData.SoutingAreaId == spawnLocationBalancingData.SoutingAreaId
                        && !currentBlockedSpawnPositions.Contains(localSpawnLocData.NameId))
                    {
                        currentBlockedSpawnPositions.Add(localSpawnLocData.NameId);
                    }
                }
            }

            // Walking backward lets RemoveAt run without skipping the element that shifts into the
            // removed slot.
            for (int i = possibleSpawnLocationByZoneBalancingDatas.Count - 1; i >= 0; i--)
            {
                SpawnLocationBalancingData spawnLocationBalancingDatum = possibleSpawnLocationByZoneBalancingDatas[i];
                if (!currentBlockedSpawnPositions.Contains(spawnLocationBalancingDatum.NameId))
                    continue;

                possibleSpawnLocationByZoneBalancingDatas.RemoveAt(i);
            }

            if (possibleSpawnLocationByZoneBalancingDatas.Count == 0)
                return null;


            // The list is cleared and reused to collect locations rejected by the tag filter.
            currentBlockedSpawnPositions.Clear();


            // filter by possible tags
            if (scoutTarget.SpawnPositionTags != null && scoutTarget.SpawnPositionTags.Count > 0)
            {
                // Same matching as FilterPositionsByValidTags, but it gathers names to remove
                // instead of building a kept list; untagged locations stay when "random" is
                // requested.
                bool matchesRandom = scoutTarget.SpawnPositionTags.Contains("random");

                foreach (SpawnLocationBalancingData location in possibleSpawnLocationByZoneBalancingDatas)
                {
                    // Locations that match no tag are added to the reject list, and all rows with
                    // those names are removed afterward.
                    bool hasMatch = false;

                    // check if location either uses "random" tag or has no tags
                    if (matchesRandom && (location.Tags == null || location.Tags.Count <= 0))
                    {
                    }
                    else
                    {
                        foreach (string validTag in scoutTarget.SpawnPositionTags)
                        {
                            // match location name id or locations tags
                            if (validTag == location.NameId)
                            {
                                hasMatch = true;
                                break;
                            }

                            if (location.Tags != null)
                            {
                                foreach (string locationTag in location.Tags)
                                {
                                    if (locationTag == validTag)
                                    {
                                        hasMatch = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!hasMatch)
                            currentBlockedSpawnPositions.Add(location.NameId);
                    }
                }

                // Removal is by name, so every location sharing a rejected NameId is dropped,
                // including ones that matched.
                for (int i = possibleSpawnLocationByZoneBalancingDatas.Count - 1; i >= 0; i--)
                {
                    SpawnLocationBalancingData spawnLocationBalancingDatum =
                        possibleSpawnLocationByZoneBalancingDatas[i];
                    if (!currentBlockedSpawnPositions.Contains((spawnLocationBalancingDatum.NameId)))
                        continue;

                    possibleSpawnLocationByZoneBalancingDatas.RemoveAt(i);
                }
            }


            if (possibleSpawnLocationByZoneBalancingDatas.Count == 0)
                return null;





            // Groups the remaining locations by scouting area; an area is drawn uniformly first,
            // then a location inside it, so locations in small areas are more likely each.
            Dictionary<string, List<SpawnLocationBalancingData>> locationsBySoutingArea =
                new Dictionary<string, List<SpawnLocationBalancingData>>();


            // get all 'free' soutingareas
            foreach (SpawnLocationBalancingData spawnLocData in possibleSpawnLocationByZoneBalancingDatas)
            {
                SpawnLocationBalancingData localSpawnLocData = spawnLocData;
                if (!locationsBySoutingArea.ContainsKey(localSpawnLocData.SoutingAreaId))
                {
                    locationsBySoutingArea.Add(localSpawnLocData.SoutingAreaId, new List<SpawnLocationBalancingData>());
                }

                locationsBySoutingArea[localSpawnLocData.SoutingAreaId].Add(localSpawnLocData);
            }

            // return free spawn location
            if (locationsBySoutingArea.Count > 0)
            {
                // The dictionary is non-empty here because the count check above returned null for
                // an empty list.
                string randomSoutingAreaKey =
                    locationsBySoutingArea.Keys.ToList()[m_random.Next(locationsBySoutingArea.Count)];
                List<SpawnLocationBalancingData> locationsOfRandomSoutingAreaSelected =
                    locationsBySoutingArea[randomSoutingAreaKey];

                SpawnLocationBalancingData randomSpawnLocation = locationsOfRandomSoutingAreaSelected[m_random.Next(locationsOfRandomSoutingAreaSelected.Count)];
                return randomSpawnLocation;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns a new list with the blocked positions of the player's current campaign, or an
        /// empty list when the campaign or its blocked list is missing.
        /// </summary>
        List<string> GetCampaignBlockedSpawnLocations(PlayerSharedGameData inputPlayer)
        {
            CampaignBalancingData campaignBalancingData =
                m_campaignBalancing.GetBalancingData(inputPlayer.Data.CurrentCampaign);

            List<string> blockedPositions = new List<string>();

            // Copying into a new list lets callers add and remove names without touching the
            // campaign balancing data.
            if (campaignBalancingData != null && campaignBalancingData.BlockedScoutPositions != null)
            {
                blockedPositions.AddRange(campaignBalancingData.BlockedScoutPositions);
            }

            return blockedPositions;
        }




    }
}
