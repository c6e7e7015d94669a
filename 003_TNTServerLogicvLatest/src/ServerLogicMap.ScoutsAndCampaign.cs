/*
 * Keeps a player's scout targets, their hotspots and their campaign or episode progress in step on
 * the server. SpawnCampaign runs UpdateCampaign, which picks the active campaign or episode. When
 * that campaign's content is used up, UpdateCampaign buys a progress offer and calls itself for
 * the next one; otherwise it spawns the next content entry through GenerateScoutTargetByID, which
 * may pre-scout the target and fill it with hotspots from loot tables. ResolveCollectibleHotspot
 * turns a hotspot's dropped loot into new hotspots, auto-collects part of it, and then prunes
 * expired targets and completed campaigns through UpdateExistingScoutTargetsAndHotspots. All of
 * these read and change shared player state: ScoutTargets, CompletedCampaigns, CurrentEpisode,
 * CurrentCampaign, inventory items and timers, and the inventory's LastMaxUniqueId counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chimera.Library.Components.DotNet;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Interfaces;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.DataChangeObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace TNTServerLogic.vLatest
{
    public partial class ServerLogicMap
    {
        /// <summary>
        /// Prunes the player's scout targets and completed campaigns, and returns the earliest
        /// lifetime finish among the targets it keeps, or nextRespawnTimeStamp if that is earlier.
        /// Removed target data objects are appended to scoutList, and dropped campaign names to
        /// completedCampaignsToRemove, so the caller can report them. For example, if it is passed
        /// DateTime.MaxValue and keeps one unscouted target whose lifetime ends in ten minutes, it
        /// returns that finish time.
        /// </summary>
        private DateTime UpdateExistingScoutTargetsAndHotspots(
            PlayerSharedGameData inputPlayer,
            List<ScoutTargetSharedDataObject> scoutList,
            DateTime nextRespawnTimeStamp,
            List<string> completedCampaignsToRemove)
        {
            // Targets are only collected here. They are removed after the scan, so ScoutTargets is
            // not changed while the foreach below is enumerating it.
            var removeList = new List<ScoutTargetSharedGameData>();
            if (inputPlayer.Data.ScoutTargetDataObjectList != null)
            {
                foreach (ScoutTargetSharedGameData scoutTarget in inputPlayer.ScoutTargets)
                {
                    ScoutTargetSharedGameData entry = scoutTarget;

                    //checking hotspots for removing
                    if (entry.Data.IsScouted && entry.BalancingData.MissionType != MissionTemplateType.MissionPool)
                    {
                        // This branch handles scouted targets outside the mission pool. Their
                        // hotspots expire one by one, and the target itself is queued once none
                        // are left. Expired hotspots are gathered first and removed in a second
                        // loop, so ScoutTargetHotspots is not modified while it is being
                        // enumerated.
                        var removeHotspots = new List<ScoutTargetHotspotSharedDataObject>();
                        foreach (ScoutTargetHotspotSharedDataObject scoutTargetHotspotSharedDataObject in entry.Data
                                     .ScoutTargetHotspots)
                        {

                            ScoutTargetHotspotSharedDataObject dataObject = scoutTargetHotspotSharedDataObject;
                            // A hotspot with no common lifetime timer keyed by its UniqueId counts
                            // as expired and is removed straight away.
                            if (!this.m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory,
                                    "timer_hotspot_lifetime_common", dataObject.UniqueId.ToString(),
                                    out TimerSharedGameData timerGameData))
                            {
                                removeHotspots.Add(dataObject);
                                continue;
                            }

                            DateTime nextTimeStamp =
                                timerGameData.GetFinishDateTime(inputPlayer.Inventory);

                            // While IsBefore holds for the timer's finish time, the hotspot is
                            // kept. Otherwise control falls through to the removal below.
                            if (this.m_timingService.IsBefore(nextTimeStamp))
                            {
                                continue;
                            }

                            removeHotspots.Add(dataObject);
                        }

                        foreach (ScoutTargetHotspotSharedDataObject scoutTargetHotspotSharedDataObject in removeHotspots)
                        {
                            ScoutTargetHotspotSharedDataObject dataObject = scoutTargetHotspotSharedDataObject;
                            // The removal goes through the owning target using a game-data wrapper
                            // built from the stored object, and the inventory is passed along with
                            // it. A failed removal is only logged, and the loop moves on to the
                            // next hotspot.
                            var hotspotGameData =
                                new ScoutTargetHotspotSharedGameData(dataObject, this.m_scoutTargetHotspotBalancingData);

                            if (!entry.RemoveScoutTargetHotspot(hotspotGameData, this.m_inventoryService,
                                    inputPlayer.Inventory))
                                m_logger.Error("could not remove hotspot");
                        }

                        // The target survives if at least one hotspot is left. A null or empty
                        // hotspot list after removal queues the target itself for removal.
                        if (entry.Data.ScoutTargetHotspots != null && entry.Data.ScoutTargetHotspots.Count > 0)
                        {
                            continue;
                        }

                        removeList.Add(entry);
                    }
                    else
                    {
                        // Unscouted targets and mission-pool targets are judged by their own
                        // lifetime timer. A target without that timer is skipped entirely: it is
                        // neither removed nor counted toward the returned time.
                        if (entry == null || !m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory,
                                "timer_scout_target_lifetime", entry.Data.UniqueId.ToString(),
                                out TimerSharedGameData timerGameData)) continue;

                        DateTime nextTimeStamp = timerGameData.GetFinishDateTime(inputPlayer.Inventory);

                        //save scout target
                        if (m_timingService.IsBefore(nextTimeStamp) && (!entry.Data.IsScouted ||
                             (entry.ScoutTargetHotspots != null && entry.ScoutTargetHotspots.Count != 0)))
                        {
                            // The target is kept only while its timer is running and it is either
                            // unscouted or still holds hotspots. A scouted target with no hotspots
                            // is removed even if its time has not run out. Each kept target can
                            // pull the returned time earlier. For example, if the value passed in
                            // lies two hours ahead and the target finishes in one hour, the result
                            // becomes the one-hour mark.
                            if (nextTimeStamp < nextRespawnTimeStamp)
                            {
                                nextRespawnTimeStamp = nextTimeStamp;
                            }

                            continue;
                        }

                        //remove scout target
                        removeList.Add(entry);
                    }
                }
            }

            //remove options
            foreach (ScoutTargetSharedGameData scoutTarget in removeList)
            {
                // Each queued target is removed from the player. Its data object is added to
                // scoutList so the caller can send the removal on.
                ScoutTargetSharedGameData entry = scoutTarget;
                if (entry == null) continue;
                inputPlayer.RemoveScoutTarget(entry);
                scoutList.Add(entry.Data);
            }

            // CompletedCampaigns is created on first use, so the loop below and the later removals
            // always have a list to work on.
            if (inputPlayer.Data.CompletedCampaigns == null)
                inputPlayer.Data.CompletedCampaigns = new List<string>();

            List<string> removeCompleteCampaignList = new List<string>();

            // This runs after the targets were removed above, so a campaign whose last content
            // target was just removed is dropped in this same call. A completed campaign stays
            // only while some name in its Content matches the NameId of a remaining scout target.
            // For example, with Content [a, b] and only a target named c left, the campaign is
            // removed.
            foreach (string completedCampaign in inputPlayer.Data.CompletedCampaigns)
            {
                string s = completedCampaign;

                CampaignBalancingData campaignBalancingData = this.m_campaignBalancing.GetBalancingData(s);

                bool containsScoutTarget = false;
                foreach (string content in campaignBalancingData.Content)
                {
                    foreach (ScoutTargetSharedGameData inputPlayerScoutTarget in inputPlayer.ScoutTargets)
                    {
                        if (inputPlayerScoutTarget.BalancingData.NameId == content)
                        {
                            containsScoutTarget = true;
                            break;
                        }
                    }

                    if (containsScoutTarget)
                    {
                        break;
                    }
                }

                if (!containsScoutTarget)
                    removeCompleteCampaignList.Add(s);
            }

            // Names are removed in a separate pass so CompletedCampaigns is not changed while it
            // is being enumerated. Each dropped name is also handed to the caller through
            // completedCampaignsToRemove.
            foreach (string s in removeCompleteCampaignList)
            {
                completedCampaignsToRemove.Add(s);
                inputPlayer.Data.CompletedCampaigns.Remove(s);
            }

            return nextRespawnTimeStamp;
        }

        /// <summary>
        /// Evaluate next Respawn Timestamp
        /// </summary>
        private DateTime EvaluateNextRespawnTimeStamp(IServerContext context)
        {
            var progressionDelay = 3600;
            // The delay in seconds comes from a gameplay value. Because the call assigns its out
            // argument even when it fails, the 3600 default is set again when the value is
            // missing.
            if (!this.m_globalGamePlayValues.TryGetInt("scout_target_spawn_max_delay",
                    out progressionDelay))
            {
                progressionDelay = 3600;
            }


            // The result is the present time plus that many seconds. With the default, that is one
            // hour from now.
            var nextRespawnTimeStamp =
                this.m_timingService.GetPresentTime().AddSeconds(progressionDelay);


            PlayerSharedGameData inputPlayer = context.Player;
            if (!m_inventoryService.TryGetTimerGameData(inputPlayer.Inventory,
                    "timer_scout_target_respawn", string.Empty, out TimerSharedGameData timerGameData))
            {
                nextRespawnTimeStamp =
                    this.m_timingService.GetPresentTime().AddSeconds(progressionDelay);
            }

            return nextRespawnTimeStamp;
        }

        /*
         * Appends the zone indices 1 to chapter + 1 once per configured permutation
         * and shuffles the resulting list
         */
        private void GenerateNextRandomMarkerZoneIndices(IServerContext context)
        {
            PlayerSharedGameData inputPlayer = context.Player;
            // The list is created on first use. New indices are appended to whatever it already
            // holds rather than replacing it.
            if (inputPlayer.Data.NextRandomMarkerZoneIndicies == null)
                inputPlayer.Data.NextRandomMarkerZoneIndicies = new List<int>();


            int chapter = m_inventoryService.GetItemValue(inputPlayer.Inventory, "item_campaign_chapter");

            // The chapter is capped at 7, so indices run at most from 1 to 8. For example, chapter
            // 2 with 3 permutations appends 1, 2, 3 three times, which gives nine entries. A
            // negative chapter appends nothing.
            chapter = Math.Min(chapter, 7);

            int numberOfPermutations = 3;
            // The same out-argument pattern as above restores the default of 3 when the value is
            // missing. A configured value of zero or less appends nothing, but the existing
            // entries are still shuffled.
            if (!m_globalGamePlayValues.TryGetInt("zone_index_permutations",
                    out numberOfPermutations))
            {
                numberOfPermutations = 3;
            }

            for (int i = 0; i < numberOfPermutations; i++)
            {
                for (int j = 0; j <= chapter; j++)
                {
                    inputPlayer.Data.NextRandomMarkerZoneIndicies.Add(j + 1);
                }
            }

            // OrderBy with a random key shuffles the whole list, including entries that were there
            // before this call. LINQ computes each element's key once, so each element gets one
            // random number. ToList stores a new list instance on the player data.
            inputPlayer.Data.NextRandomMarkerZoneIndicies =
                inputPlayer.Data.NextRandomMarkerZoneIndicies.OrderBy(item => m_random.Next()).ToList();
        }

        public void UpdateScouts(IServerContext context, Action<UpdateScoutsSharedDataObject> callback, bool triggeredForced)
        {
            // The result starts with empty change sets. The callback is invoked exactly once on
            // every path; when the early checks fail, it receives this empty result.
            var updateData = new UpdateScoutsSharedDataObject();

            updateData.InventoryChanges = new InventoryChangesSharedDataObject();
            updateData.QuestChanges = new QuestChangesSharedDataObject();
            updateData.SocialChanges = new SocialChangesSharedDataObject();

            PlayerSharedGameData inputPlayer = context.Player;

            List<OfferBalancingData> scoutUpdateOffers =
                m_shopService.GetShopOffers(inputPlayer, "shop_scout_regular_update", true);
            OfferBalancingData updateScoutOffer = null;

            // Only the first offer returned for the scout update shop is considered. An empty
            // offer list ends the method with the empty result.
            foreach (var offerBalancingData in scoutUpdateOffers)
            {
                updateScoutOffer = offerBalancingData;
                break;
            }

            if (updateScoutOffer == null)
            {
                callback(updateData);
                return;
            }

            List<Requirement> requirements = null;
            // The offer must be both showable and buyable. If either check fails, the method
            // returns the empty result before any change observation.
            if (!m_shopService.IsOfferShowable(inputPlayer, updateScoutOffer, out requirements) ||
                !m_shopService.IsOfferBuyable(inputPlayer, updateScoutOffer, out requirements))
            {
                callback(updateData);
                return;
            }

            Requirement cooldownRequirement = null;
            foreach (var requirement in updateScoutOffer.ShowRequirements)
            {
                if (requirement.RequirementType == RequirementType.CooldownFinished)
                {
                    cooldownRequirement = requirement;
                }
            }

            inputPlayer.ObservePlayerChanges(updateData.InventoryChanges, updateData.QuestChanges,
                updateData.SocialChanges, () => { return false; }, m_logger);

            callback(updateData);
        }

        /// <summary>
        /// Chooses the player's current campaign or episode and writes the outcome into updateData
        /// and the player data. If the campaign's content is exhausted, it buys the matching
        /// progress offer and calls itself with generateMissions set and lastMission set to the
        /// finished campaign's id. Otherwise it spawns the content entry at the tracking item's
        /// value. A null campaign means the story is complete.
        /// </summary>
        private void UpdateCampaign(
            IServerContext context,
            ref SpawnCampaignSharedDataObject updateData,
            bool generateMissions = false, string lastMission = null)
        {
            PlayerSharedGameData inputPlayer = context.Player;

            CampaignBalancingData campaignBalancingData = null;

            //generate a new list of missions if no argument
            if (!generateMissions)
            {
                // While the episode unlock item is 0, the campaign is the first one whose
                // requirements all pass. Otherwise the stored episode is used.
                if (m_inventoryService.GetItemValue(context.Player.Inventory,
                        "item_story_episode_unlock") == 0)
                {
                    campaignBalancingData = GetCurrentCampaignBalancing(context.Player);
                }
                else
                {
                    if (context.Player.Data.CurrentEpisode != null)
                    {
                        campaignBalancingData =
                            m_campaignBalancing.GetBalancingData(context.Player.Data.CurrentEpisode);
                    }

                    // If there is no stored episode, or its lookup returns null, a random first
                    // episode is chosen, which also sets CurrentEpisode. The step item is then
                    // removed in the amount the player currently holds.
                    if (campaignBalancingData == null)
                    {
                        campaignBalancingData = GetNewEpisode(context.Player);

                        //reset episode step
                        int step = m_inventoryService.GetItemValue(inputPlayer.Inventory,
                            "item_story_episode_step");
                        m_serverLogic.ServerLogicInventory.RemoveItem(context,
                            "item_story_episode_step", step, "new episode");
                    }
                }
            }
            else
            {
                //even generating missions is triggered, still check for the story unlock
                if (m_inventoryService.GetItemValue(context.Player.Inventory,
                        "item_story_episode_unlock") == 0)
                {
                    // When generating with the episode unlock still at 0, lastMission is ignored
                    // and the campaign is chosen by requirements.
                    campaignBalancingData = GetCurrentCampaignBalancing(context.Player);
                }
                else
                {
                    if (lastMission != null)
                    {
                        // The last two characters of lastMission are the episode number. It is
                        // incremented and written back with two digits. For example,
                        // "story_episode_07" becomes "story_episode_08", 09 becomes 10, and 99
                        // becomes 100. lastMission must end in two digits or int.Parse throws. A
                        // string shorter than two characters makes the first Substring throw.
                        string newEpisodeName = lastMission.Substring(0, lastMission.Length - 2);
                        string numberString = lastMission.Substring(Math.Max(0, lastMission.Length - 2));
                        int episodeNumber = int.Parse(numberString);
                        episodeNumber++;

                        campaignBalancingData = this.m_campaignBalancing.GetBalancingData(
                            newEpisodeName + episodeNumber.ToString("00"));

                        if (campaignBalancingData != null)
                        {
                            // When the next episode exists, it becomes CurrentEpisode, and the
                            // campaign gap timer is set to the current timestamp.
                            context.Player.Data.CurrentEpisode = campaignBalancingData.NameId;

                            this.m_inventoryService.AddOrUpdateTimer(context.Player.Inventory, "timer_campaign_gap",
                                this.m_timingService.GetCurrentTimestamp());
                        }
                    }

                    // Without lastMission, or when no following episode is found, a random first
                    // episode is chosen instead.
                    if (campaignBalancingData == null)
                        campaignBalancingData = GetNewEpisode(context.Player);
                }
            }

            //no campaign found -> story complete 
            if (campaignBalancingData == null)
            {
                // No campaign is available, so both ids are set to empty strings, the quest log is
                // refreshed, and nothing is spawned.
                updateData.CampaignBalancingID = "";
                inputPlayer.Data.CurrentCampaign = "";
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
                return;
            }


            if (context.Player.Data.CurrentEpisode != null)
                updateData.CurrentEpisode = context.Player.Data.CurrentEpisode;

            // The id is stored on both the result and the player. A recursive call below
            // overwrites the result's id with the following campaign's.
            updateData.CampaignBalancingID = campaignBalancingData.NameId;
            inputPlayer.Data.CurrentCampaign = campaignBalancingData.NameId;
            // The tracking item's value is used as the index into Content. Once it reaches
            // Content.Count, the campaign is exhausted. For example, with three entries and a
            // value of 3, this branch is taken.
            int currentValue = m_inventoryService.GetItemValue(inputPlayer.Inventory,
                campaignBalancingData.TrackingItem);

            //the content of the current campaign is used up
            if (!(currentValue < campaignBalancingData.Content.Count))
            {
                //check for story or episode
                OfferBalancingData offerInfoBalancingData;

                // A NameId containing "episode" selects the episode progress offer. Any other name
                // selects the campaign progress offer.
                if (campaignBalancingData.NameId.Contains("episode"))
                {
                    offerInfoBalancingData = m_offerBalancing.GetBalancingData("offer_misc_episode_progress");
                }
                else
                {
                    offerInfoBalancingData = m_offerBalancing.GetBalancingData("offer_misc_campaign_progress");
                }

                //Plan: Check if any door in content is still not scouted, keep campaign active with this door in UpdatedScouts
                bool stillHoldCampaign = false;
                // Story targets with no hotspots are queued in the result's RemoveScoutTargets,
                // which must already exist. Any target that still has hotspots keeps the campaign
                // held. These targets are removed from the player before the purchase, so they
                // stay removed even if nothing is bought.
                foreach (ScoutTargetSharedDataObject scoutTargetSharedDataObject in inputPlayer.Data
                             .StoryScoutTargetDataObjectList)
                {
                    ScoutTargetSharedDataObject td = scoutTargetSharedDataObject;
                    if (td.ScoutTargetHotspots.Count == 0)
                        updateData.RemoveScoutTargets.Add(td);
                    else
                        stillHoldCampaign = true;
                }

                foreach (ScoutTargetSharedDataObject scoutTargetSharedDataObject in updateData.RemoveScoutTargets)
                {
                    ScoutTargetSharedDataObject td = scoutTargetSharedDataObject;
                    // Each removal wraps the data object with balancing data looked up by its
                    // NameId.
                    inputPlayer.RemoveScoutTarget(
                        new ScoutTargetSharedGameData(m_scoutTargetBalancing.GetBalancingData(td.NameId), td));
                }

                // Buying the progress offer is what advances the story. If nothing is bought,
                // nothing is spawned and the method returns.
                List<IInventoryItemSharedGameData> boughtOffers = m_serverLogic.ServerLogicShop.BuyShopOffers(context,
                    new List<OfferBalancingData>() { offerInfoBalancingData }, "buyShopOffers");

                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);

                if (boughtOffers.Count > 0)
                {
                    // OldCampaignId keeps the finished id before the recursive call replaces
                    // CampaignBalancingID. A held campaign goes into CompletedCampaigns.
                    // UpdateExistingScoutTargetsAndHotspots later drops it once none of its
                    // content remains as a scout target.
                    updateData.OldCampaignId = updateData.CampaignBalancingID;
                    updateData.HoldCampaign = stillHoldCampaign;

                    if (stillHoldCampaign)
                    {
                        if (inputPlayer.Data.CompletedCampaigns == null)
                        {
                            inputPlayer.Data.CompletedCampaigns = new List<string>();
                        }

                        inputPlayer.Data.CompletedCampaigns.Add(updateData.CampaignBalancingID);
                    }

                    // For episodes, the numeric suffix of the finished id selects the following
                    // episode. After the call, pending marker zone indices are cleared, so
                    // GenerateNextRandomMarkerZoneIndices starts again from an empty list.
                    UpdateCampaign(context, ref updateData, true, updateData.OldCampaignId);

                    if (inputPlayer.Data.NextRandomMarkerZoneIndicies != null)
                    {
                        inputPlayer.Data.NextRandomMarkerZoneIndicies.Clear();
                    }

                    return;
                }
                else
                {
                    // Nothing was bought, so the campaign stays as it is. The quest log was
                    // already refreshed above.
                    m_logger.Warn(GetType(), "boughtOffers.Count == 0");
                    return;
                }
            }

            //new generate
            if (m_inventoryService.GetItemValue(inputPlayer.Inventory, campaignBalancingData.TrackingItem) == 0 &&
                !m_inventoryService.CheckForItem(inputPlayer.Inventory, "item_campaign_chapter"))
            {
                // On a first start, with a tracking value of 0 and no chapter item, the chapter
                // item is added and generation is forced. Failing that, an unlocked episode with
                // no step item also forces generation, but without adding a chapter item.
                generateMissions = true;
                m_serverLogic.ServerLogicInventory.AddItem(context, 1,
                    "item_campaign_chapter", 0, "campaignStart",
                    EquipmentSource.Dataconfig);
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
            }
            else if (m_inventoryService.GetItemValue(inputPlayer.Inventory,
                         "item_story_episode_unlock") != 0 &&
                     !m_inventoryService.CheckForItem(inputPlayer.Inventory, "item_story_episode_step"))
            {
                generateMissions = true;
                m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
            }

            if (generateMissions)
            {
                // The tracking item is added before the index is read below, so the spawned entry
                // reflects that addition.
                updateData.NewCampaign = true;

                m_serverLogic.ServerLogicInventory.AddItem(context, 1, campaignBalancingData.TrackingItem, 0,
                    "campaignStart", EquipmentSource.Dataconfig);
            }

            // The value is read again here so that any AddItem above is taken into account. For
            // example, a value of 1 spawns the second Content entry at the campaign's zone index.
            int index = m_inventoryService.GetItemValue(inputPlayer.Inventory, campaignBalancingData.TrackingItem);
            string scoutTargetBalancingID = campaignBalancingData.Content[index];
            GenerateScoutTargetByID(context, updateData, inputPlayer, scoutTargetBalancingID,
                campaignBalancingData.ZoneIndex);

            m_serverLogic.ServerLogicQuests.UpdateQuestLogStatus(context);
        }

        /// <summary>
        /// Returns the first campaign in list order whose requirements all pass, or null if there
        /// is none. A null requirement list counts as passing. Every requirement is checked, with
        /// no early exit.
        /// </summary>
        private CampaignBalancingData GetCurrentCampaignBalancing(PlayerSharedGameData player)
        {
            List<CampaignBalancingData> campaignBalancingDatas = m_campaignBalancing.GetBalancingDataList();

            //get requirements for every campaigns
            foreach (CampaignBalancingData campaign in campaignBalancingDatas)
            {
                bool allRequirementsValid = true;

                if (campaign.Requirements != null)
                    foreach (Requirement requirement in campaign.Requirements)
                    {
                        if (!m_requirementService.CheckRequirement(player,
                                requirement))
                            allRequirementsValid = false;
                    }

                if (allRequirementsValid)
                {
                    return campaign;
                }
            }

            return null;
        }

        private CampaignBalancingData GetNewEpisode(PlayerSharedGameData player)
        {
            //there is no more entries in the story progression -> new episode
            List<CampaignBalancingData> campaignBalancingDatas = m_campaignBalancing.GetBalancingDataList();
            // Candidates are names that contain "episode" and end in "01". One is picked uniformly
            // with a new Random instance and stored as the player's CurrentEpisode. With no
            // candidates, the method returns null and CurrentEpisode is left unchanged.
            var episodeList = new List<CampaignBalancingData>();

            //collect the first part of every episode
            foreach (CampaignBalancingData campaign in campaignBalancingDatas)
            {
                if (!campaign.NameId.Contains("episode")) continue;


                if (!campaign.NameId.EndsWith("01")) continue;

                episodeList.Add(campaign);
            }


            if (episodeList.Count > 0)
            {
                var rnd = new Random();
                int episodeNumber = rnd.Next(0, episodeList.Count);
                player.Data.CurrentEpisode = episodeList[episodeNumber].NameId;
                return episodeList[episodeNumber];
            }

            return null;
        }

        /// <summary>
        /// Spawn the Scout Target based on id in scoutTargetBalancingId
        /// </summary>
        private void GenerateScoutTargetByID(IServerContext context, SpawnCampaignSharedDataObject updateData,
            PlayerSharedGameData inputPlayer, string scoutTargetBalancingId, int zoneIndex = -1)
        {
            ScoutTargetBalancingData scout = m_scoutTargetBalancing.GetBalancingData(scoutTargetBalancingId);
            // The forced spawn position also gives the spawn location, whose ZoneId is the
            // fallback zone.
            SpawnLocationBalancingData spawnLocation = m_spawnLocationBalancing.GetBalancingData(scout.ForcedSpawnPosition);

            if (scout != null)
            {
                //if there is already a scouting target at this position, dont add the new one!
                bool allowNewScoutTarget = true;
                // Any existing target at the same SpawnLocationId blocks the spawn. In that case
                // nothing is added to the player or to updateData.
                foreach (ScoutTargetSharedGameData sharedGameData in inputPlayer.ScoutTargets)
                {
                    if (sharedGameData.Data.SpawnLocationId == scout.ForcedSpawnPosition)
                    {
                        allowNewScoutTarget = false;
                    }
                }

                if (allowNewScoutTarget)
                {
                    var newScoutTarget = new ScoutTargetSharedDataObject();
                    // The inventory counter is incremented before use, so the new target gets one
                    // more than the previous maximum. For example, 41 becomes 42, and the counter
                    // then stores 42.
                    inputPlayer.Inventory.Data.LastMaxUniqueId += 1;
                    newScoutTarget.UniqueId = inputPlayer.Inventory.Data.LastMaxUniqueId;
                    newScoutTarget.NameId = scout.NameId;
                    newScoutTarget.SpawnLocationId = scout.ForcedSpawnPosition;
                    // A zoneIndex of 0 or more is used as given. The default of -1 falls back to
                    // the spawn location's ZoneId.
                    newScoutTarget.ZoneIndex =
                        zoneIndex >= 0 ? zoneIndex : spawnLocation.ZoneId;
                    updateData.NewScoutTargets.Add(newScoutTarget);

                    //instantly scout the campaign door
                    ScoutTargetSharedGameData scoutTargetGameData = new ScoutTargetSharedGameData(scout, newScoutTarget);

                    // The target is pre-scouted before it is added to the player. Its hotspots are
                    // recorded under the new UniqueId only when the list is non-null and
                    // non-empty. NewScoutTargetHotspots must already exist.
                    List<ScoutTargetHotspotSharedDataObject>
                        scoutTargetHotspotSharedDataObjects = FillWithHotspotsWhenScouted(context, inputPlayer, zoneIndex, scoutTargetGameData);

                    if (scoutTargetHotspotSharedDataObjects != null &&
                        scoutTargetHotspotSharedDataObjects.Count > 0)
                    {
                        updateData.NewScoutTargetHotspots.Add(newScoutTarget.UniqueId,
                            scoutTargetHotspotSharedDataObjects);
                    }

                    inputPlayer.AddScoutTarget(scoutTargetGameData);
                }
            }
        }

        private List<ScoutTargetHotspotSharedDataObject> FillWithHotspotsWhenScouted(IServerContext context, PlayerSharedGameData inputPlayer, int zoneIndex, ScoutTargetSharedGameData scoutTargetSharedGameData)
        {
            List<ScoutTargetHotspotSharedDataObject> scoutTargetHotspots = null;
            // Only targets whose balancing marker state is Scouted get hotspots and are marked
            // scouted. Any other state returns null and leaves IsScouted untouched.
            if (scoutTargetSharedGameData.BalancingData.MarkerState == ScoutTargetState.Scouted)
            {
                scoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>();
                scoutTargetSharedGameData.Data.IsScouted = true;

                List<LootDropResult> combatBalancing = new List<LootDropResult>();
                // The combat and collect loot tables are both rolled at the player's progression
                // level. Each combat drop becomes a hotspot named after the drop, with the given
                // zone and slot 1. Each collect drop goes through GenerateLootHotspot. Each
                // SetupHotspot call gets a fresh list for its collectable argument that is not
                // kept afterward, and the shared list receives the output.
                combatBalancing = m_serverLogic.ServerLogicRequirements.GenerateAndExecuteLoot(
                    context,
                    scoutTargetSharedGameData.BalancingData.LootTableCombat,
                    inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer);

                foreach (var lootDrop in combatBalancing)
                {
                    ScoutTargetHotspotSharedGameData hotspot =
                        new ScoutTargetHotspotSharedGameData(lootDrop.NameId, m_scoutTargetHotspotBalancingData);
                    hotspot.Data.ZoneIndex = zoneIndex;
                    hotspot.Data.HotspotSlotIndex = 1;
                    SetupHotspot(context, scoutTargetSharedGameData, hotspot,
                        new List<ScoutTargetHotspotSharedDataObject>(),
                        scoutTargetHotspots);
                }

                List<LootDropResult> collectBalancing = m_serverLogic.ServerLogicRequirements
                    .GenerateAndExecuteLoot(
                        context,
                        scoutTargetSharedGameData.BalancingData.LootTableCollect,
                        inputPlayer.GetProgressionLevel(m_inventoryService), inputPlayer);

                foreach (var lootDrop in collectBalancing)
                {
                    ScoutTargetHotspotSharedGameData hotspot =
                        GenerateLootHotspot(lootDrop, context);
                    SetupHotspot(context, scoutTargetSharedGameData, hotspot,
                        new List<ScoutTargetHotspotSharedDataObject>(),
                        scoutTargetHotspots);
                }
            }

            return scoutTargetHotspots;
        }

        #region resolvecollectible

        /// <summary>
        /// Tries to resolve a collectibleHotspot and calculate the resulting loot.
        /// </summary>
        /// <param name="context">holds all relevant game information (server and player specific) that is needed to calculate the resultes of the collectiblehotspot and track progress</param>
        /// <param name="scoutTarget">the scouttarget the resolved hotspot belongs to</param>
        /// <param name="resolvedHotspot">the collectiblehotspot that is supposed to be resolved</param>
        /// <param name="callback">the callback that carries the resulting resolveCollectibleSharedData after local logic finished</param>
        public void ResolveCollectibleHotspot(
            IServerContext context,
            ScoutTargetSharedGameData scoutTarget,
            ScoutTargetHotspotSharedGameData resolvedHotspot, Action<ResolveCollectibleSharedDataObject> callback)
        {
            var inputPlayer = context.Player;
            // A null inventory is only logged. Execution continues.
            if (inputPlayer.Inventory == null) m_logger.Error("player inventory is null");

            var resolveCollectibleSharedData = new ResolveCollectibleSharedDataObject()
            {
                Error = ResolveCollectibleError.None,
                NewScoutTargetHotspots = new List<ScoutTargetHotspotSharedDataObject>(),
                InventoryChanges = new InventoryChangesSharedDataObject(),
                QuestChanges = new QuestChangesSharedDataObject(),
                SocialChanges = new SocialChangesSharedDataObject(),
                AssociatedScoutTargetId = scoutTarget.Data.UniqueId,
                RemoveScoutTargets = new List<ScoutTargetSharedDataObject>(),
                CompletedCampaignsToRemove = new List<string>()
            };

            var autoCollectLoot = new List<LootDropResult>();
            var collectableList = new List<ScoutTargetHotspotSharedDataObject>();

            // The player's current zone and region are set from the resolved hotspot before its
            // loot is processed.
            inputPlayer.SetCurrentZoneAndRegion(resolvedHotspot.Data.ZoneIndex, m_regionBalancing);
            // The hotspot's dropped loot becomes new hotspots: auto-collect ones go to the
            // collectable list, whose loot is rewarded below; the rest stay on the target.
            inputPlayer.ObservePlayerChanges(resolveCollectibleSharedData.InventoryChanges,
                resolveCollectibleSharedData.QuestChanges, resolveCollectibleSharedData.SocialChanges,
                () =>
                {
                    foreach (var lootDrop in resolvedHotspot.Data.DroppedLoot)
                        SetupHotspot(context, scoutTarget, GenerateLootHotspot(lootDrop, context), collectableList, resolveCollectibleSharedData.NewScoutTargetHotspots);
                    return true;
                }, m_logger);

            
            //just to evenly distribute the hotspots to all slots
            var evenDistributionOfSlots = new List<int>();
            // Slots 1 to N are drawn without replacement for the N new hotspots. For example,
            // three hotspots get slots 1, 2 and 3 in random order. Collectable hotspots are
            // appended afterward, so they get no slot here.
            for (int index = 0; index < resolveCollectibleSharedData.NewScoutTargetHotspots.Count; index++)
            {
                evenDistributionOfSlots.Add(index + 1);
            }

            foreach (var hotspot in resolveCollectibleSharedData.NewScoutTargetHotspots)
            {
                var slotIndex = evenDistributionOfSlots[m_random.Next(evenDistributionOfSlots.Count)];
                hotspot.HotspotSlotIndex = slotIndex;
                evenDistributionOfSlots.Remove(slotIndex);
            }

            autoCollectLoot.Clear();
            // The loot of auto-collect hotspots is gathered for the reward below, and those
            // hotspots are also reported as new.
            foreach (var hotspot in collectableList)
            {
                autoCollectLoot.AddRange(hotspot.DroppedLoot);
                resolveCollectibleSharedData.NewScoutTargetHotspots.Add(hotspot);
            }

            // The resolved hotspot is removed before pruning. If it was the last hotspot of a
            // scouted target, that target is removed and reported in this same call.
            resolveCollectibleSharedData.RemovedScoutTargetHotspot = resolvedHotspot.Data;
            scoutTarget.RemoveScoutTargetHotspot(resolvedHotspot, this.m_inventoryService, inputPlayer.Inventory);

            // Starting from DateTime.MaxValue, the returned time is the earliest finish among kept
            // targets, or MaxValue if none contributes.
            var nextScoutTargetRespawnTimestamp = DateTime.MaxValue;

            var nextRespawnTimeStamp = UpdateExistingScoutTargetsAndHotspots(inputPlayer,
                resolveCollectibleSharedData.RemoveScoutTargets,
                nextScoutTargetRespawnTimestamp,
                resolveCollectibleSharedData.CompletedCampaignsToRemove);

            // The gathered auto-collect loot is rewarded under observation into the same change
            // sets. The callback then runs once with the complete result.
            inputPlayer.ObservePlayerChanges(resolveCollectibleSharedData.InventoryChanges,
                resolveCollectibleSharedData.QuestChanges, resolveCollectibleSharedData.SocialChanges,
                () => { m_serverLogic.ServerLogicInventory.RewardLoot(context, autoCollectLoot, "resolveCollectible"); return true; }, m_logger);
            callback.Invoke(resolveCollectibleSharedData);
        }

        #endregion

        /// <summary>
        /// Tries to spawn the current Campaign Door for the player.
        /// </summary>
        /// <param name="context">The IServer Context holding the player and the currently activated SessionSlots</param>
        /// <param name="callback">This receives the resulting spawn campaign data</param>
        public void SpawnCampaign(IServerContext context,
            Action<SpawnCampaignSharedDataObject> callback)
        {
            PlayerSharedGameData inputPlayer = context.Player;

            // These collections are created up front because UpdateCampaign and
            // GenerateScoutTargetByID add to them. NewCampaign starts false and is set only when
            // generation happens.
            var updateData = new SpawnCampaignSharedDataObject();

            updateData.NewScoutTargets = new List<ScoutTargetSharedDataObject>();
            updateData.InventoryChanges = new InventoryChangesSharedDataObject();
            updateData.QuestChanges = new QuestChangesSharedDataObject();
            updateData.SocialChanges = new SocialChangesSharedDataObject();

            updateData.NewCampaign = false;

            updateData.NewScoutTargetHotspots =
                new Dictionary<int, List<ScoutTargetHotspotSharedDataObject>>();
            // UpdateCampaign runs inside the observed action and receives the captured local by
            // reference. The callback gets the filled result afterward.
            inputPlayer.ObservePlayerChanges(updateData.InventoryChanges, updateData.QuestChanges,
                updateData.SocialChanges, () => { UpdateCampaign(context, ref updateData); return true; }, m_logger);
            callback(updateData);
        }

        public void SpawnContentFromSessionSlot(IServerContext context, ScoutTargetSharedGameData scoutTarget,
            int regionIndex,
            string runningEvent, Dictionary<QuestSpawnObjectType, List<string>> questDependencies,
            int level,
            List<LootDropResult> collectableContent,
            List<LootDropResult> combatContent,
            SpawnScoutTargetHotspotsSharedDataObject spawnScoutTargetHotspotsSharedData,
            List<ScoutTargetHotspotSharedDataObject> collectibleHotspots, SessionSlotsSharedDataObject nextValidSessionSlot)
        {
            // Each spawn rule's key selects the session slot balancing id in
            // UsedSessionSlotBalancingIds. Every rule is evaluated against the same output lists
            // and result object, so the content from all rules accumulates together.
            foreach (KeyValuePair<int, List<LootDropTable>> spawnRule in nextValidSessionSlot.SpawnRules)
            {
                ScoutTargetSessionSlotBalancingData sessionSlotBalancingData =
                    m_scoutTargetSessionSlotBalancingDataProvider.GetBalancingData(
                        nextValidSessionSlot.UsedSessionSlotBalancingIds[spawnRule.Key]);

                EvaluateSpawnRules(context,sessionSlotBalancingData,scoutTarget,regionIndex,
                    runningEvent, questDependencies, level, collectableContent, combatContent,
                    spawnScoutTargetHotspotsSharedData, collectibleHotspots, spawnRule);
            }
        }
    }
}
