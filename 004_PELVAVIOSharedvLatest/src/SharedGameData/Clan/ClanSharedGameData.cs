/*
 * Wraps a clan's persisted data object and answers level, membership and role questions from it,
 * taking XP thresholds from the shared "clan_shared_level" item. AddScore is the path that changes
 * data: it adds XP, applies level-ups from the inventory service, splits the scoring player's
 * contribution across a level boundary, then grants perks and refreshes the IsFull flag. New perks
 * go into Data.PerkItems and, through matching clan perk shop offers, get cooldown timers in
 * Data.ClanPerkUsageTimers. The PerkItems and PerkTimers lists are runtime objects built from that
 * data only by InitPerks, so they don't show changes made by AddScore until InitPerks runs again.
 */
using Chimera.Library.Components.Interfaces;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

namespace PELVAVIO.Shared.vLatest.SharedGameData.Clan
{
    public class ClanSharedGameData
    {
        public ClanSharedDataObject Data { get; private set; }

        public ClanSharedGameData(ClanSharedDataObject instance)
        {
            Data = instance;
        }

        /// <summary>
        /// Runtime items built from Data.PerkItems by InitPerks; the setter swaps the list, and a
        /// later InitPerks clears and refills whichever list is then held.
        /// </summary>
        private List<IInventoryItemSharedGameData> m_perkItems = new List<IInventoryItemSharedGameData>();
        public List<IInventoryItemSharedGameData> PerkItems
        {
            get { return m_perkItems; }
            set { m_perkItems = value; }
        }

        /// <summary>
        /// Runtime timers built from Data.ClanPerkUsageTimers by InitPerks, with the same
        /// clear-and-refill behaviour as the perk items.
        /// </summary>
        private List<TimerSharedGameData> m_perkTimers = new List<TimerSharedGameData>();
        public List<TimerSharedGameData> PerkTimers
        {
            get { return m_perkTimers; }
            set { m_perkTimers = value; }
        }

        public int GetXpNeededForNextLevel(IInventoryService inventoryService)
        {
            return inventoryService.GetNeededXPForNextItemLevel("clan_shared_level", Data.Level);
        }

        public int GetMaxClanLevel(IInventoryService inventoryService)
        {
            return inventoryService.GetMaxLevelForItem("clan_shared_level");
        }

        /// <summary>
        /// Returns a new Level requirement named "min" that carries Data.JoinLevel, built fresh on
        /// each call.
        /// </summary>
        public Requirement GetJoinLevelRequirement()
        {
            return new Requirement
            {
                RequirementType = RequirementType.Level,
                NameId = "min",
                Value = Data.JoinLevel
            };
        }

        /// <summary>
        /// Linear scan with exact string comparison, so IDs differing only in case don't match.
        /// </summary>
        public bool IsMember(string socialId)
        {
            foreach (ClanMember member in Data.ClanMembers)
            {
                if (member.SocialId == socialId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses &gt;= so a clan sitting exactly at the cap for its current Data.Level counts as
        /// full.
        /// </summary>
        public bool HasReachedMaxMembers(GlobalGamePlayValues globalGamePlayValues)
        {
            return Data.ClanMembers.Count >= GetMaxClanMembers(globalGamePlayValues, Data.Level);
        }

        /// <summary>
        /// Reads the level-to-cap table "clan_max_members_for_level" and falls back to a single
        /// entry of level 1 with cap 5 when it is missing.
        /// </summary>
        public static int GetMaxClanMembers(GlobalGamePlayValues globalGamePlayValues, int currentClanLevel)
        {
            Dictionary<int, int> tempIntDictionary = new Dictionary<int, int>();
            int maxClanMembers = 5;
            if (!globalGamePlayValues.TryGetIntDictionary("clan_max_members_for_level", out tempIntDictionary))
            {
                tempIntDictionary = new Dictionary<int, int>()
                {
                    {1, 5},
                };
            }

            // Each entry whose level key is at or below currentClanLevel overwrites the cap, so
            // the last qualifying entry in enumeration order wins; with entries stored as 1:5,
            // 3:10, 5:15 and level 4, the cap goes 5, then 10, and 10 is returned. If no key
            // qualifies, as at level 0, the starting value 5 is returned.
            foreach (var clanLevelMaxMember in tempIntDictionary)
            {
                if (clanLevelMaxMember.Key > currentClanLevel)
                {
                    continue;
                }
                maxClanMembers = clanLevelMaxMember.Value;
            }

            return maxClanMembers;
        }

        /// <summary>
        /// A socialId that isn't in the clan also yields ClanTitle.Member, so role alone can't tell
        /// a non-member from a plain member; IsMember does that.
        /// </summary>
        public ClanTitle GetPlayerRoleInClan(string socialId)
        {
            foreach (ClanMember member in Data.ClanMembers)
            {
                if (member.SocialId == socialId)
                {
                    return member.Title;
                }
            }
            return ClanTitle.Member;
        }

        public bool IsClanLeaderAndNotLastMember(string socialId)
        {
            return GetPlayerRoleInClan(socialId) == ClanTitle.Leader && Data.ClanMembers.Count > 1;
        }

        public bool IsClanLeaderAndLastMember(string socialId)
        {
            return GetPlayerRoleInClan(socialId) == ClanTitle.Leader && Data.ClanMembers.Count == 1;
        }

        public bool HasRoleForEditing(string socialId)
        {
            var role = GetPlayerRoleInClan(socialId);
            // Depends on the ClanTitle values being ordered: CoLeader and any title with a greater
            // underlying value may edit.
            return role >= ClanTitle.CoLeader;
        }

        public LevelUpInformation AddScore(int scoreChange, string playerID,
            IInventoryService inventoryService, ILootService lootService, IShopService shopService,
            IBalancingDataProvider<TimerBalancingData> timerBalancingDataProvider, GlobalGamePlayValues globalGamePlayValues)
        {
            // XpTotal only accumulates; XpCurrentRelativ is progress within the current level and
            // is passed to the service before it is overwritten.
            Data.XpTotal += scoreChange;
            // Must run before the next two assignments, since it reads the old Data.Level and
            // XpCurrentRelativ.
            LevelUpInformation levelUpInformation = inventoryService.GetLevelUps("clan_shared_level", Data.Level, Data.XpCurrentRelativ, scoreChange);

            Data.XpCurrentRelativ = levelUpInformation.m_RemainderExperience;
            Data.Level += levelUpInformation.m_LevelUpAmount;

            // With no level-up the whole score goes to the scorer's XPThisLevel; if playerID isn't
            // a member, clan XP still rises but no member is credited.
            if (levelUpInformation.m_LevelUpAmount == 0)
            {
                foreach (ClanMember clanMember in Data.ClanMembers)
                {
                    if (clanMember.SocialId != playerID)
                    {
                        continue;
                    }

                    clanMember.XPThisLevel += scoreChange;
                    break;
                }
            }
            else
            {
                foreach (ClanMember clanMember in Data.ClanMembers)
                {
                    if (clanMember.SocialId != playerID)
                    {
                        continue;
                    }

                    // On a level-up the part of the score earned before the boundary is credited
                    // first, then every member's XPThisLevel moves to XPLastLevel and resets, then
                    // the remainder opens the new level; e.g. scorer at 40, score 100, remainder
                    // 30: XPThisLevel goes to 110, becomes XPLastLevel, then restarts at 30.
                    clanMember.XPThisLevel += scoreChange - levelUpInformation.m_RemainderExperience;
                    for (int i = 0; i < Data.ClanMembers.Count; i++)
                    {
                        Data.ClanMembers[i].XPLastLevel = Data.ClanMembers[i].XPThisLevel;
                        Data.ClanMembers[i].XPThisLevel = 0;
                    }
                    clanMember.XPThisLevel += levelUpInformation.m_RemainderExperience;
                    break;
                }
            }

            // Runs on every call, using the level-up loot and the already updated Data.Level.
            HandlePerkChanges(lootService, shopService, levelUpInformation);

            // Recomputed here because the member cap depends on the level, which may just have
            // changed.
            Data.IsFull = HasReachedMaxMembers(globalGamePlayValues);

            return levelUpInformation;
        }

        private void HandlePerkChanges(ILootService lootService, IShopService shopService, LevelUpInformation levelUps)
        {
            // Generate Perks
            List<LootDropResult> foundLoot = lootService.GenerateLoot(levelUps.m_LevelUpLoot, Data.Level, this);

            foreach (LootDropResult lootDropResult in foundLoot)
            {
                bool lootExists = false;

                // Perks merge by NameId: an existing entry gains the dropped Value and keeps its
                // Level and IsNew flag; only the first matching entry is updated.
                foreach (BasicItemSharedDataObject item in Data.PerkItems)
                {
                    if (lootDropResult.NameId != item.NameId)
                    {
                        continue;
                    }

                    lootExists = true;
                    item.Value += lootDropResult.Value;
                    break;
                }

                if (lootExists)
                {
                    continue;
                }

                // Create these perks/timers 
                // This will unlock some perks to be shown on the client
                Data.PerkItems.Add(new BasicItemSharedDataObject()
                {
                    NameId = lootDropResult.NameId,
                    Level = lootDropResult.Level,
                    Value = lootDropResult.Value,
                    IsNew = true
                });

                // Timers are looked up only when a perk is seen for the first time, so repeat
                // drops of the same perk add no timers.
                MapPerkToPerkTimerViaOfferBalancing(lootService, shopService, lootDropResult);
            }
        }

        /// <summary>
        /// Finds the "shop_clan_perks" offers that contain the perk by generating each offer's
        /// contents at level 1 and comparing item NameIds, then adds a timer for every
        /// CooldownFinished requirement of each matching offer.
        /// </summary>
        private void MapPerkToPerkTimerViaOfferBalancing(ILootService lootService, IShopService shopService, LootDropResult lootDropResult)
        {
            List<OfferBalancingData> sharedShops = shopService.GetAllShopOffers("shop_clan_perks", true);
            foreach( OfferBalancingData offer in sharedShops)
            {
                // Contents are generated from the offer's loot with chests resolved, so whether an
                // offer matches depends on what the loot service yields for it.
                List<IInventoryItemSharedGameData> offerContent = lootService.GetItemsFromLoot(lootService.GenerateLoot(offer.OfferContents, 1, this), resolveChests: true, source: EquipmentSource.Loot);

                // Is this the offer we need?
                bool timerInSyncWithLoot = false;
                foreach (IInventoryItemSharedGameData offerItem in offerContent)
                {
                    if (offerItem.ItemBalancing.NameId != lootDropResult.NameId)
                    {
                        continue;
                    }
                   
                    timerInSyncWithLoot = true;
                    break;
                }

                if (!timerInSyncWithLoot)
                {
                    continue;
                }

                // build perk timer from offer identified
                List<Requirement> requirements = shopService.GetBuyRequirementsIgnoreCost(offer);
                foreach (Requirement requirement in requirements)
                {
                    // Timers are appended without checking for an existing NameId; IsPerkActive
                    // uses the first one whose name matches.
                    if(requirement.RequirementType == RequirementType.CooldownFinished)
                    {
                        Data.ClanPerkUsageTimers.Add(new TimerSharedDataObject()
                        {
                            NameId = requirement.NameId,
                            StartTimeStamp = 0
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Clears before refilling so repeated calls don't duplicate entries, and returns this so
        /// the call can be chained.
        /// </summary>
        public ClanSharedGameData InitPerks(ITimingService timingService,
            IInventoryService inventoryService)
        {
            m_perkTimers.Clear();
            foreach (TimerSharedDataObject timerSharedDataObject in Data.ClanPerkUsageTimers)
            {
                m_perkTimers.Add(new TimerSharedGameData(timerSharedDataObject,
                    inventoryService,
                    timingService));
            }

            m_perkItems.Clear();
            foreach (BasicItemSharedDataObject inventoryItemSharedDataObject in Data.PerkItems)
            {
                m_perkItems.Add(inventoryService.GenerateNewInventoryItemGameData(inventoryItemSharedDataObject));
            }

            return this;
        }

        /// <summary>
        /// Reads the first usage timer whose NameId matches, wrapping it in a new
        /// TimerSharedGameData on each call instead of using PerkTimers; with no match the perk
        /// counts as inactive and timeRemaining is 0.
        /// </summary>
        public bool IsPerkActive(string perkName, out float timeRemaining, InventorySharedGameData inventory, ITimingService timingService, IInventoryService inventoryService)
        {
            foreach (TimerSharedDataObject perkUsageTimer in Data.ClanPerkUsageTimers)
            {
                if (perkUsageTimer.NameId != perkName)
                {
                    continue;
                }

                TimerSharedGameData usageTimer = new TimerSharedGameData(perkUsageTimer, inventoryService, timingService);
                // The remaining TimeSpan is converted to seconds and narrowed to float.
                timeRemaining = (float)usageTimer.TimeLeftTillFinished(null).TotalSeconds;
                return !usageTimer.IsFinished(null);
            }
            timeRemaining = 0;
            return false;
        }
    }
}
