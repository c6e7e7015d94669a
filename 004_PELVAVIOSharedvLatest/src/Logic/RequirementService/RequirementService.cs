/*
 * Checks game requirements against a player or a flocker by choosing a check from the owner's
 * runtime type and the requirement's type. InitializeRequirementOperations must run first: it
 * stores the injected services and fills a two-level table that maps owner type, then requirement
 * type, to a check delegate. CheckRequirement looks in that table and calls the delegate it finds,
 * and the list checks stop at the first requirement that fails. Most checks read the player's
 * inventory, payment history, social environment, quests or flockers through the stored services
 * and compare a count, level or time span with Requirement.Value. NameId serves either as an item
 * or balancing key, or as a selector for the comparison. The remaining public methods copy
 * requirement lists, format them as text, look up a value and pick out executable requirements.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedGameData;
using InventoryItemType = PELVAVIO.Shared.vLatest.Generic.InventoryItemType;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using Chimera.Library.Components.DotNet.Interfaces;

namespace PELVAVIO.Shared.vLatest.Logic.RequirementService
{
    /// <summary>
    /// Holds no state beyond the injected services and the dispatch table, and both are replaced on
    /// every call to InitializeRequirementOperations. Before that call the table is empty, so
    /// CheckRequirement finds no delegate and returns true for every requirement.
    /// </summary>
    public class RequirementService : IRequirementService
    {
        /// <summary>
        /// These services are set by InitializeRequirementOperations. The check delegates read them
        /// when they run, not when they are registered, so each check uses whatever services were
        /// stored last.
        /// </summary>
        private IInventoryService m_inventoryService;
        private ITimingService m_timingService;
        private GlobalGamePlayValues m_globalGamePlayValues;
        private ILogger m_logger;
        private IBalancingDataService m_balancingDataService;
        // the delegates used to call the correct check function depending on the requirement type
        private Dictionary<Type, Dictionary<RequirementType, Func<object, Requirement, bool>>> m_checkFunctionsByRequirement = new Dictionary<Type, Dictionary<RequirementType, Func<object, Requirement, bool>>>();

        /// <summary>
        /// Stores the services, then clears and rebuilds the dispatch table, which makes a second
        /// call valid. Dictionary.Add throws on a duplicate key, so each requirement type can be
        /// registered only once per owner type. The method returns this so the call can be chained
        /// onto construction.
        /// </summary>
        public IRequirementService InitializeRequirementOperations(IInventoryService inventoryService, ILogger logger, ITimingService timingService, GlobalGamePlayValues globalGamePlayValues, IBalancingDataService balancingDataService)
        {
            m_inventoryService = inventoryService;
            m_timingService = timingService;
            m_globalGamePlayValues = globalGamePlayValues;
            m_logger = logger;
            m_balancingDataService = balancingDataService;

            // Without this Clear, the Add calls for the two owner types would throw
            // ArgumentException on any second initialization.
            m_checkFunctionsByRequirement.Clear();

            // Player and flocker get separate inner tables, so one RequirementType can mean
            // different checks per owner, as HaveLeaderSkillParameter does.
            var playerRequirementLogic = new Dictionary<RequirementType, Func<object, Requirement, bool>>();
            var flockerRequirementLogic = new Dictionary<RequirementType, Func<object, Requirement, bool>>();

            m_checkFunctionsByRequirement.Add(typeof(PlayerSharedGameData), playerRequirementLogic);
            m_checkFunctionsByRequirement.Add(typeof(FlockerSharedGameData), flockerRequirementLogic);

            // The flocker lambdas cast the owner with as and use the result directly.
            // CheckRequirement only selects them when the owner's type or its direct base type is
            // FlockerSharedGameData.
            flockerRequirementLogic.Add(RequirementType.HasFlockerName, (o, r) =>
            {
                FlockerSharedGameData fg = o as FlockerSharedGameData;
                // This is exact, case-sensitive string equality against the flocker's balancing
                // NameId.
                return r.NameId == fg.BalancingData.NameId;
            });
            flockerRequirementLogic.Add(RequirementType.ContainsFlockerName, (o, r) =>
            {
                FlockerSharedGameData fg = o as FlockerSharedGameData;
                // This is a substring match, so NameId "owl" passes for a name such as
                // "flocker_owl_blue". An empty NameId is rejected first because
                // string.Contains("") is true for every name.
                return !string.IsNullOrEmpty(r.NameId) && fg.BalancingData.NameId.Contains(r.NameId);
            });
            flockerRequirementLogic.Add(RequirementType.HasMinimumRarity, (o, r) =>
            {
                FlockerSharedGameData fg = o as FlockerSharedGameData;
                // Rarity is an inclusive minimum: Value 3 passes for flockers with 3 or more
                // stars.
                return fg.BalancingData.RarityStars >= r.Value;
            });
            flockerRequirementLogic.Add(RequirementType.HasFlockerColor, (o, r) =>
            {
                FlockerSharedGameData fg = o as FlockerSharedGameData;
                // For this type NameId is compared with the flocker's BirdType, not with its name.
                return r.NameId == fg.BalancingData.BirdType;
            });
            flockerRequirementLogic.Add(RequirementType.HaveLeaderSkillParameter, EvaluateFlockerHaveLeaderSkillParameter);
            flockerRequirementLogic.Add(RequirementType.NotHaveLeaderSkillParameter, EvaluateFlockerNotHaveLeaderSkillParameter);

            // NameId "max" makes Value an exclusive upper bound: NameId "max" with Value 10 passes
            // for levels below 10. Any other NameId makes Value an inclusive minimum. A non-player
            // owner fails both forms.
            playerRequirementLogic.Add(RequirementType.Level, (o, r) =>
            {
                PlayerSharedGameData psgd = o as PlayerSharedGameData;
                if (r.NameId == "max")
                {
                    return psgd != null && psgd.GetLevel(m_inventoryService) < r.Value;
                }
                else
                {
                    return psgd != null && psgd.GetLevel(m_inventoryService) >= r.Value;
                }
            });
            // This uses the same "max"/minimum scheme as Level, applied to the progression level.
            playerRequirementLogic.Add(RequirementType.Progression, (o, r) =>
            {
                PlayerSharedGameData psgd = o as PlayerSharedGameData;
                if (r.NameId == "max")
                {
                    return psgd != null && psgd.GetProgressionLevel(m_inventoryService) < r.Value;
                }
                else
                {
                    return psgd != null && psgd.GetProgressionLevel(m_inventoryService) >= r.Value;
                }
	        });
            // PayItem and PayAll use the HaveItem check. They only test that the player holds at
            // least Value of the item; nothing is spent here.
            playerRequirementLogic.Add(RequirementType.PayItem, EvaluateHaveItemRequirement);
            playerRequirementLogic.Add(RequirementType.HaveItem, EvaluateHaveItemRequirement);
            playerRequirementLogic.Add(RequirementType.NotHaveItem, EvaluateNotHaveItemRequirement);
            playerRequirementLogic.Add(RequirementType.HaveItemMaximum, EvaluateHaveItemMaximumRequirement);
            playerRequirementLogic.Add(RequirementType.NotHaveItemMaximum, EvaluateNotHaveItemMaximumRequirement);
            playerRequirementLogic.Add(RequirementType.HaveItemWithExactLevel, EvaluateHaveItemWithExactLevelRequirement);
            playerRequirementLogic.Add(RequirementType.HaveItemWithLevel, EvaluateHaveItemWithLevelRequirement);
            playerRequirementLogic.Add(RequirementType.NotHaveItemWithLevel, EvaluateNotHaveItemWithLevelRequirement);
            playerRequirementLogic.Add(RequirementType.CooldownFinished, EvaluateCooldownFinishedRequirement);
            // SetCooldown always passes when checked.
            playerRequirementLogic.Add(RequirementType.SetCooldown, (o, requirement) => true);
            playerRequirementLogic.Add(RequirementType.CooldownActive, EvaluateCooldownActiveRequirement);
            playerRequirementLogic.Add(RequirementType.HaveExactItemAmount, EvaluateExactItemAmountRequirement);
            playerRequirementLogic.Add(RequirementType.PayAll, EvaluateHaveItemRequirement);
            playerRequirementLogic.Add(RequirementType.OfflineRequirement, EvaluateHaveOfflineRequirement);
            playerRequirementLogic.Add(RequirementType.HaveFriends, EvaluateHaveFriendsRequirmenet);
            playerRequirementLogic.Add(RequirementType.IsClanPerkActive, EvaluateClanPerkActive);
            playerRequirementLogic.Add(RequirementType.HasZoneIndex, EvaluateHasZoneIndex);
            playerRequirementLogic.Add(RequirementType.HasRegionIndex, EvaluateHasRegionIndex);
            playerRequirementLogic.Add(RequirementType.HasHotspot, EvaluateHasHotspot);
            playerRequirementLogic.Add(RequirementType.NotHasHotspot, EvaluateNotHasHotspot);
            playerRequirementLogic.Add(RequirementType.HaveLeaderSkillParameter, EvaluatePlayerHaveLeaderSkillParameter);
            playerRequirementLogic.Add(RequirementType.NotHaveLeaderSkillParameter, EvaluatePlayerNotHaveLeaderSkillParameter);
            playerRequirementLogic.Add(RequirementType.HaveQuest, EvaluateHaveQuest);
            playerRequirementLogic.Add(RequirementType.NotHaveQuest, EvaluateNotHaveQuest);
            playerRequirementLogic.Add(RequirementType.CheckTimestamp, EvaluatePassedTimestamp);
            playerRequirementLogic.Add(RequirementType.HasFlockerWithMaxLevel, EvaluateHasFlockerWithMaxLevel);
            playerRequirementLogic.Add(RequirementType.HasShinyFlocker, EvaluateHasShinyFlocker);
            playerRequirementLogic.Add(RequirementType.HasCrystalFlocker, EvaluateHasCrystalFlocker);
            playerRequirementLogic.Add(RequirementType.HasEvolvableFlocker, EvaluateHasEvolvableFlocker);
            playerRequirementLogic.Add(RequirementType.IsBoosterEventWithTagActive, EvaluateIsBoosterEventWithTagActive);
            playerRequirementLogic.Add(RequirementType.IsPerkActive, EvaluateIsPerkActive);

            playerRequirementLogic.Add(RequirementType.AfterLastPurchase, EvaluateLastPurchase);
            playerRequirementLogic.Add(RequirementType.AfterLastSpecialOfferTimeout, EvaluateLastSpecialOfferTimeout);

            playerRequirementLogic.Add(RequirementType.HasPaymentSeqment, EvaluateHasPaymentSeqment);
            playerRequirementLogic.Add(RequirementType.HasPaymentSeqmentOrHigher, EvaluateHasPaymentSeqmentOrHigher);
            playerRequirementLogic.Add(RequirementType.NotHasTimer, EvaluateNotHasTimer);
            playerRequirementLogic.Add(RequirementType.HaveSetFlockerTeam, EvaluateHaveSetFlockerTeam);
            playerRequirementLogic.Add(RequirementType.HaveExactSetFlockerTeam, EvaluateHaveExactSetFlockerTeam);
            playerRequirementLogic.Add(RequirementType.NotHaveSetFlockerTeam, EvaluateNotHaveSetFlockerTeam);

            // This uses the same "max"/minimum scheme as Level, applied to the player's
            // SessionCount. For example, NameId "max" with Value 3 holds only during the first
            // three sessions, counts 0 to 2.
            playerRequirementLogic.Add(RequirementType.Session, (o, r) =>
            {
                PlayerSharedGameData psgd = o as PlayerSharedGameData;

                if (r.NameId == "max")
                {
                    return psgd != null && psgd.SessionCount < r.Value;
                }
                else
                {
                    return psgd != null && psgd.SessionCount >= r.Value;
                }

            });

            playerRequirementLogic.Add(RequirementType.HasPlayerAge, EvaluateHasPlayerAge);
            playerRequirementLogic.Add(RequirementType.IsConnectedToSocial, EvaluateIsConnectedToSocial);

            // Returning the instance lets callers use the initialized service straight from the
            // call.
            return this;
        }

        /// <summary>
        /// This is the plain negation of EvaluateHasHotspot. A non-player owner makes that check
        /// false, so this one returns true.
        /// </summary>
        private bool EvaluateNotHasHotspot(object arg1, Requirement arg2)
        {
            return !EvaluateHasHotspot(arg1, arg2);
        }

        /// <summary>
        /// A non-player owner fails. Otherwise the player's entered age must be at least Value.
        /// </summary>
        private bool EvaluateHasPlayerAge(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            return psgd.Data.PlayerInputAge >= requirement.Value;
        }

        /// <summary>
        /// The player counts as connected when the social environment holds a non-empty
        /// ExternalSocialId.
        /// </summary>
        private bool EvaluateIsConnectedToSocial(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            return !string.IsNullOrEmpty(psgd.SocialEnvironment.Data.ExternalSocialId);
        }

        /// <summary>
        /// Scans every hotspot of every scout target and returns true on the first one whose
        /// balancing NameId contains requirement.NameId as a substring. An empty NameId therefore
        /// matches any hotspot, while a player without hotspots fails.
        /// </summary>
        private bool EvaluateHasHotspot(object owner, Requirement requirement)
        {
            var playerdata = owner as PlayerSharedGameData;
            if (playerdata == null)
                return false;

            foreach (var target in playerdata.ScoutTargets)
            {
                foreach (var hotspot in target.ScoutTargetHotspots)
                {
                    if (hotspot.BalancingData.NameId.Contains(requirement.NameId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Passes when no timer exists under NameId. The third argument is an empty string, as in
        /// every timer lookup in this class.
        /// </summary>
        public bool EvaluateNotHasTimer(object owner, Requirement requirement)
        {
            var sgd = owner as PlayerSharedGameData;
            TimerSharedGameData timer;
            return m_inventoryService.TryGetTimerGameData(sgd.Inventory, requirement.NameId, "", out timer) == false;
        }

        /// <summary>
        /// Fails when there is no player or no payment history. Otherwise the computed payment
        /// segment must equal Value exactly.
        /// </summary>
        public bool EvaluateHasPaymentSeqment(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null || psgd.PaymentHistory == null)
                return false;

            return psgd.PaymentHistory.GetPaymentSegment() == requirement.Value;
        }

        /// <summary>
        /// Same guards as the exact-segment check, but any segment at or above Value passes.
        /// </summary>
        public bool EvaluateHasPaymentSeqmentOrHigher(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null || psgd.PaymentHistory == null)
                return false;

            return psgd.PaymentHistory.GetPaymentSegment() >= requirement.Value;
        }

        /// <summary>
        /// Fails when the player has no payment history or a purchase amount of zero. Otherwise it
        /// counts the days from the last purchase to now. For example, Value 7 with a purchase ten
        /// days ago gives 10 &gt;= 7, which passes.
        /// </summary>
        private bool EvaluateLastPurchase(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;

            if (psgd == null || psgd.PaymentHistory == null || psgd.PaymentHistory.GetPurchaseAmount() == 0)
                return false;

            var date = psgd.PaymentHistory.GetLastPurchaseDate();
            var now = m_timingService.GetPresentTime();
            var days = m_timingService.GetDifferenceInDays(now, date);

            return days >= requirement.Value;
        }

        /// <summary>
        /// This mirrors EvaluateLastPurchase using the declined-offer count and the last decline
        /// date, so it fails until at least one offer has been declined.
        /// </summary>
        private bool EvaluateLastSpecialOfferTimeout(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;

            if (psgd == null || psgd.PaymentHistory == null || psgd.PaymentHistory.GetDeclineAmount() == 0)
                return false;

            var date = psgd.PaymentHistory.GetLastDeclinedOfferDate();
            var now = m_timingService.GetPresentTime();
            var days = m_timingService.GetDifferenceInDays(now, date);

            return days >= requirement.Value;
        }

        /// <summary>
        /// Looks up the perk balancing data by NameId and fails if none is found. A perk without
        /// unlock requirements passes whatever Value holds. Otherwise a positive Value needs every
        /// unlock requirement to pass, while zero or a negative Value passes when at least one of
        /// them fails. For example, Value 0 falls into the negated branch.
        /// </summary>
        private bool EvaluateIsPerkActive(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            PerkBalancingData data = null;
            // The null check below decides the outcome, not the return value of
            // TryGetBalancingData.
            m_balancingDataService.GetBalancingDataProvider<PerkBalancingData>().TryGetBalancingData(requirement.NameId, out data);

            if (data == null)
            {
                return false;
            }

            if (data.UnlockRequirements == null)
            {
                return true;
            }

            if (requirement.Value > 0) // check for normal value: all requirements have o be fullfilled
            {
                return CheckGenericRequirements(psgd, data.UnlockRequirements);
                
            }
            else // check for negative value: all requirements can not have to be fullfilled
            {
                return !CheckGenericRequirements(psgd, data.UnlockRequirements);
            }
        }

        /// <summary>
        /// NameId is the booster event tag passed to the event environment. A positive Value passes
        /// while such an event is running. Zero or a negative Value passes while none is running.
        /// </summary>
        private bool EvaluateIsBoosterEventWithTagActive(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            var balanceKey = requirement.NameId;

            if (requirement.Value > 0) // check for normal value: all requirements have o be fullfilled
            {
                return psgd.SocialEnvironment.EventEnvironment.IsBoosterEventWithTagRunning(balanceKey,
                        m_balancingDataService.GetBalancingDataProvider<BoosterEventSetupBalancingData>(),
                        m_timingService, m_inventoryService, psgd.Inventory);
                
            }
            else // check for negative value: all requirements can not have to be fullfilled
            {
                return !psgd.SocialEnvironment.EventEnvironment.IsBoosterEventWithTagRunning(balanceKey,
                        m_balancingDataService.GetBalancingDataProvider<BoosterEventSetupBalancingData>(),
                        m_timingService, m_inventoryService, psgd.Inventory);
            }
        }

        /// <summary>
        /// Counts inventory flockers that are both at max level and evolvable. The copy of Value
        /// truncated to int is decremented per match, and the check passes the moment it reaches
        /// zero. Value 2 passes on the second match. A Value of 0 or below only moves further from
        /// zero, so it never passes.
        /// </summary>
        private bool EvaluateHasEvolvableFlocker(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            var value = (int)requirement.Value;

            // Only items under the Flocker inventory key are scanned, and items that are not
            // FlockerSharedGameData are skipped by the as cast.
            foreach (IInventoryItemSharedGameData invItem in psgd.Inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = invItem as FlockerSharedGameData;

                if (flocker != null)
                {
                    if (flocker.IsFlockerMaxLevel(m_globalGamePlayValues) &&
                        flocker.IsFlockerEvolvable(m_balancingDataService.GetBalancingDataProvider<EvolutionProgressionBalancingData>(), m_logger))
                    {
                        --value;
                        if (value == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same countdown as EvaluateHasEvolvableFlocker, counting flockers for which
        /// IsCrystal, given this service, returns true.
        /// </summary>
        private bool EvaluateHasCrystalFlocker(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            var value = (int)requirement.Value;

            foreach (IInventoryItemSharedGameData invItem in psgd.Inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = invItem as FlockerSharedGameData;

                if (flocker != null)
                {
                    if (flocker.IsCrystal(this))
                    {
                        --value;
                        if (value == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Counts shiny flockers in the inventory and, with the same counter, shiny flockers
        /// waiting in mailbox buffer messages. For example, Value 3 with two shiny flockers in the
        /// inventory and one in the mailbox passes during the mailbox loop.
        /// </summary>
        private bool EvaluateHasShinyFlocker(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            var value = (int)requirement.Value;

            foreach (IInventoryItemSharedGameData invItem in psgd.Inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = invItem as FlockerSharedGameData;

                if (flocker != null)
                {
                    if (flocker.IsShiny(ShinyType.Any))
                    {
                        --value;
                        if (value == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            foreach (var mailboxMessage in psgd.SocialEnvironment.MailboxMessages)
            {
                // Filtering by message type before the cast keeps other mailbox messages out of
                // the count.
                if (mailboxMessage.BalancingData.MessageType != MessageType.FlockerInventoryBufferMessage)
                    continue;

                var asFlockerMessage = mailboxMessage as FlockerInventoryBufferMessageSharedGameData;

                if (asFlockerMessage != null && asFlockerMessage.Data.Flocker != null)
                {
                    // A buffered flocker counts if either of its shiny flags is set, which matches
                    // IsShiny(ShinyType.Any) for inventory flockers.
                    if (asFlockerMessage.Data.Flocker.IsShinyExp || asFlockerMessage.Data.Flocker.IsShinyGold)
                    {
                        --value;
                        if (value == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same countdown over inventory flockers, counting those at max level by the
        /// global gameplay values.
        /// </summary>
        private bool EvaluateHasFlockerWithMaxLevel(object owner, Requirement requirement)
        {
            var psgd = owner as PlayerSharedGameData;
            if (psgd == null)
                return false;

            var value = (int)requirement.Value;

            foreach (IInventoryItemSharedGameData flockItem in psgd.Inventory.Items[InventoryItemType.Flocker])
            {
                var flocker = flockItem as FlockerSharedGameData;

                if (flocker != null)
                {
                    if (flocker.IsFlockerMaxLevel(m_globalGamePlayValues))
                    {
                        --value;
                        if (value == 0)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Value is cast to long and compared with the timing service's current timestamp. NameId
        /// "before" passes while that timestamp is still ahead; "after" and any other NameId pass
        /// once it lies behind. An exactly equal timestamp fails both forms.
        /// </summary>
        private bool EvaluatePassedTimestamp(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            if (psgd == null) return false;

            var reqTimestamp = (long)requirement.Value;
            switch (requirement.NameId)
            {
                case "before":
                    return reqTimestamp > m_timingService.GetCurrentTimestamp();

                case "after":
                default:
                    return reqTimestamp < m_timingService.GetCurrentTimestamp();
            }
        }

        /// <summary>
        /// This negates EvaluatePassedTimestamp, so it also returns true at the exact timestamp and
        /// for a non-player owner.
        /// </summary>
        private bool EvaluateNotPassedTimestamp(object o, Requirement requirement)
        {
            return !EvaluatePassedTimestamp(o, requirement);
        }

        /// <summary>
        /// Reads the flocker's leader skill key and fails if it is empty or has no
        /// CombatSkillBalancingData. It passes if any parameter key matches NameId after both are
        /// lowercased, so NameId "Heal" matches key "heal".
        /// </summary>
        private bool EvaluateFlockerHaveLeaderSkillParameter(object o, Requirement requirement)
        {
            var flocker = o as FlockerSharedGameData;
            if (string.IsNullOrEmpty(flocker.BalancingData.CombatLeaderSkill))
                return false;

            var skillBalancingData = m_balancingDataService.GetBalancingDataProvider<CombatSkillBalancingData>().GetBalancingData(flocker.BalancingData.CombatLeaderSkill);
            if (skillBalancingData == null)
                return false;

            foreach (var param in skillBalancingData.Parameters)
            {
                if (!param.Key.ToLower().Equals(requirement.NameId.ToLower()))
                    continue;

                return true;
            }

            return false;
        }

        private bool EvaluateFlockerNotHaveLeaderSkillParameter(object o, Requirement requirement)
        {
            return !EvaluateFlockerHaveLeaderSkillParameter(o, requirement);
        }

        /// <summary>
        /// Like the flocker version, but applied to the flocker whose unique id is first in the
        /// player's selected list. It fails on an empty list or when that id is not in the
        /// inventory.
        /// </summary>
        private bool EvaluatePlayerHaveLeaderSkillParameter(object o, Requirement requirement)
        {
            var playerSGD = o as PlayerSharedGameData;
            if (playerSGD == null || playerSGD.SelectedFlockerList.Count < 1)
                return false;

            // get first Flocker in team.. The rest may not have leaderskill
            var flocker = FlockerSharedGameData.GetFlockerByUniqueId(playerSGD.Inventory, playerSGD.SelectedFlockerList[0]);
            if (flocker == null || string.IsNullOrEmpty(flocker.BalancingData.CombatLeaderSkill))
                return false;

            var skillBalancingData = m_balancingDataService.GetBalancingDataProvider<CombatSkillBalancingData>().GetBalancingData(flocker.BalancingData.CombatLeaderSkill);
            if (skillBalancingData == null)
                return false;

            foreach (var param in skillBalancingData.Parameters)
            {
                if (!param.Key.ToLower().Equals(requirement.NameId.ToLower()))
                    continue;

                return true;
            }

            return false;
        }

        /// <summary>
        /// This is a negation, so a player with an empty team, or a first flocker without a leader
        /// skill, passes.
        /// </summary>
        private bool EvaluatePlayerNotHaveLeaderSkillParameter(object o, Requirement requirement)
        {
            return !EvaluatePlayerHaveLeaderSkillParameter(o, requirement);
        }

        /// <summary>
        /// Passes if any quest in the quest log has a balancing NameId equal to the requested one,
        /// ignoring case.
        /// </summary>
        private bool EvaluateHaveQuest(object o, Requirement req)
        {
            var psgd = o as PlayerSharedGameData;
            if (psgd == null) return false;

            var questId = req.NameId.ToLower();

            foreach (var quest in psgd.QuestLog.Quests)
            {
                if (!quest.BalancingData.NameId.ToLower().Equals(questId)) continue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes when no quest in the log matches the NameId, and also for a non-player owner.
        /// </summary>
        private bool EvaluateNotHaveQuest(object o, Requirement req)
        {
            return !EvaluateHaveQuest(o, req);
        }

        /// <summary>
        /// NameId selects the operator: "less", "lequal", "greater" and "gequal" compare
        /// RegionIndex with Value, and any other NameId tests equality. For example, "gequal" with
        /// Value 2 passes for region 3.
        /// </summary>
        private bool EvaluateHasRegionIndex(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;

            switch (requirement.NameId)
            {
                case "less":
                    return psgd.RegionIndex < requirement.Value;

                case "lequal":
                    return psgd.RegionIndex <= requirement.Value;

                case "greater":
                    return psgd.RegionIndex > requirement.Value;

                case "gequal":
                    return psgd.RegionIndex >= requirement.Value;

                default:
                    return psgd.RegionIndex == requirement.Value;
            }
        }

        /// <summary>
        /// Uses the same operator selection as EvaluateHasRegionIndex, applied to CurrentZoneIndex.
        /// </summary>
        private bool EvaluateHasZoneIndex(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;

            switch (requirement.NameId)
            {
                case "less":
                    return psgd.CurrentZoneIndex < requirement.Value;

                case "lequal":
                    return psgd.CurrentZoneIndex <= requirement.Value;

                case "greater":
                    return psgd.CurrentZoneIndex > requirement.Value;

                case "gequal":
                    return psgd.CurrentZoneIndex >= requirement.Value;

                default:
                    return psgd.CurrentZoneIndex == requirement.Value;
            }
        }

        /// <summary>
        /// Compares the accepted friend count with Value. Unlike the index checks, "equal" is the
        /// explicit equality case, and any other NameId, including an empty one, means at most
        /// Value. For example, Value 5 then passes for 0 to 5 friends.
        /// </summary>
        private bool EvaluateHaveFriendsRequirmenet(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;

            switch (requirement.NameId)
            {
                case "less":
                    return psgd.SocialEnvironment.Data.AcceptedFriendIds.Count < requirement.Value;

                case "equal":
                    return psgd.SocialEnvironment.Data.AcceptedFriendIds.Count == requirement.Value;

                case "greater":
                    return psgd.SocialEnvironment.Data.AcceptedFriendIds.Count > requirement.Value;

                case "gequal":
                    return psgd.SocialEnvironment.Data.AcceptedFriendIds.Count >= requirement.Value;

                default:
                    return psgd.SocialEnvironment.Data.AcceptedFriendIds.Count <= requirement.Value;
            }
        }

        /// <summary>
        /// This is the negation of EvaluateHaveItemMaximumRequirement.
        /// </summary>
        private bool EvaluateNotHaveItemMaximumRequirement(object o, Requirement requirement)
        {
            return !EvaluateHaveItemMaximumRequirement(o, requirement);
        }

        /// <summary>
        /// Hands the inventory, Value truncated to int and NameId to the inventory service, which
        /// decides whether the maximum amount is reached.
        /// </summary>
        private bool EvaluateHaveItemMaximumRequirement(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            return m_inventoryService.HasReachedItemMaximumAmount(psgd.Inventory, (int)requirement.Value, requirement.NameId);
        }

        private bool EvaluateNotHaveItemWithLevelRequirement(object o, Requirement requirement)
        {
            return !EvaluateHaveItemWithLevelRequirement(o, requirement);
        }

        /// <summary>
        /// Fails if no item with NameId is in the inventory. Otherwise the item's level must be at
        /// least Value.
        /// </summary>
        private bool EvaluateHaveItemWithLevelRequirement(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            IInventoryItemSharedGameData item = null;
            if (!m_inventoryService.TryGetItemGameData(psgd.Inventory, requirement.NameId, out item))
            {
                return false;
            }


            return item.ItemData.Level >= requirement.Value;
        }

        /// <summary>
        /// Same lookup as the minimum-level check, but the level must equal Value.
        /// </summary>
        private bool EvaluateHaveItemWithExactLevelRequirement(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            IInventoryItemSharedGameData item = null;
            if (!m_inventoryService.TryGetItemGameData(psgd.Inventory, requirement.NameId, out item))
            {
                return false;
            }

            return item.ItemData.Level == requirement.Value;
        }

        /// <summary>
        /// This is a negation, so a missing timer, which counts as finished, makes the cooldown
        /// inactive.
        /// </summary>
        private bool EvaluateCooldownActiveRequirement(object o, Requirement requirement)
        {
            return !EvaluateCooldownFinishedRequirement(o, requirement);
        }

        /// <summary>
        /// Value is truncated to int before the comparison, so Value 3.7 requires exactly 3.
        /// </summary>
        private bool EvaluateExactItemAmountRequirement(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            var itemValue = m_inventoryService.GetItemValue(psgd.Inventory, requirement.NameId);

            return psgd != null && itemValue == (int)requirement.Value;
        }

        /// <summary>
        /// A cooldown that has no timer counts as finished. A timer whose IsTrusted flag is false
        /// never counts as finished. Otherwise the timer must have finished at least Value times,
        /// so Value 1 needs one completion.
        /// </summary>
        private bool EvaluateCooldownFinishedRequirement(object o, Requirement requirement)
        {
            var psgd = o as PlayerSharedGameData;
            TimerSharedGameData timer;
            if (!m_inventoryService.TryGetTimerGameData(psgd.Inventory, requirement.NameId, "", out timer))
            {
                return true;
            }

            if (!timer.IsTrusted)
            {
                return false;
            }

            var numTimesFinished = timer.GetTimesFinished(psgd.Inventory);
            return numTimesFinished >= requirement.Value;
        }

        /// <summary>
        /// Passes when the player holds less than Value of the item.
        /// </summary>
        private bool EvaluateNotHaveItemRequirement(object arg1, Requirement arg2)
        {
            return !EvaluateHaveItemRequirement(arg1, arg2);
        }

        /// <summary>
        /// Backs HaveItem, PayItem and PayAll: the inventory service's item value must be at least
        /// Value.
        /// </summary>
        private bool EvaluateHaveItemRequirement(object o, Requirement r)
        {
            var psgd = o as PlayerSharedGameData;
            var itemValue = m_inventoryService.GetItemValue(psgd.Inventory, r.NameId);
            return psgd != null && itemValue >= r.Value;
        }

        /// <summary>
        /// Reads the player's offline requirement counters. A missing NameId key fails, and an
        /// existing one must be at least Value.
        /// </summary>
        private bool EvaluateHaveOfflineRequirement(object o, Requirement r)
        {
            var psgd = o as PlayerSharedGameData;

            if (psgd != null && psgd.OfflineRequirements.ContainsKey(r.NameId) && psgd.OfflineRequirements[r.NameId] >= r.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Requires clan membership and a timer named "timer_" plus NameId. It then needs the item
        /// "item_" plus NameId to reach Value while that timer still has time left. For example,
        /// NameId "xp" reads "timer_xp" and "item_xp".
        /// </summary>
        private bool EvaluateClanPerkActive(object o, Requirement r)
        {
            var psgd = o as PlayerSharedGameData;

            // Check if clan is present and 
            if (psgd == null || psgd.SocialEnvironment == null || !psgd.SocialEnvironment.IsInClan())
            {
                return false;
            }

            TimerSharedGameData timer;
            if (!m_inventoryService.TryGetTimerGameData(psgd.Inventory, "timer_" + r.NameId, "", out timer))
            {
                return false;
            }


            var perkValue = m_inventoryService.GetItemValue(psgd.Inventory, "item_" + r.NameId);

            bool perkOk = perkValue >= r.Value;
            // Zero or negative time left counts as expired, so the perk is inactive once the timer
            // runs out.
            bool durationOk = timer.TimeLeftTillFinished(psgd.Inventory).TotalSeconds > 0;

            return perkOk && durationOk;
        }

        // evaluate
        private bool EvaluateHaveSetFlockerTeam(object obj, Requirement req)
        {
            // Looks up the flocker set named by NameId. A non-player owner or an unknown set
            // fails. Otherwise at least Value of the selected team must belong to the set.
            var psgd = obj as PlayerSharedGameData;
            var flockerSet = m_balancingDataService.GetBalancingDataProvider<FlockerSetBalancingData>().GetBalancingData(req.NameId);
            if (psgd == null || flockerSet == null)
            {
                return false;
            }
            
            return GetSetFlockerAmount(psgd , flockerSet) >= req.Value;
        }

        /// <summary>
        /// Same as the set-team check, but the number of team flockers in the set must equal Value.
        /// </summary>
        private bool EvaluateHaveExactSetFlockerTeam(object obj, Requirement req)
        {
            var psgd = obj as PlayerSharedGameData;
            var flockerSet = m_balancingDataService.GetBalancingDataProvider<FlockerSetBalancingData>().GetBalancingData(req.NameId);
            if (psgd == null || flockerSet == null)
            {
                return false;
            }

            return GetSetFlockerAmount(psgd, flockerSet) == req.Value;
        }

        /// <summary>
        /// This is a negation, so an unknown set or a non-player owner passes.
        /// </summary>
        private bool EvaluateNotHaveSetFlockerTeam(object obj, Requirement req)
        {
            return !EvaluateHaveSetFlockerTeam(obj, req);
        }

        // helper
        private int GetSetFlockerAmount(PlayerSharedGameData player, FlockerSetBalancingData set)
        {
            // Each selected flocker counts at most once, because the inner loop stops at the first
            // set entry contained in its name. Selected ids not found in the inventory are
            // skipped. For example, a team of three where two names contain a set entry gives 2.
            if (player == null || set == null)
            {
                return 0;
            }

            var amountSetFlockerOnPlayer = 0;
            for (int i = 0; i < player.SelectedFlockerList.Count; i++)
            {
                var flocker = FlockerSharedGameData.GetFlockerByUniqueId(player.Inventory, player.SelectedFlockerList[i]);
                if (flocker == null)
                {
                    continue;
                }

                foreach (string s in set.Flockers)
                {
                    if (flocker.BalancingData.NameId.Contains(s))
                    {
                        amountSetFlockerOnPlayer++;
                        break;
                    }
                }
            }

            return amountSetFlockerOnPlayer;
        }

        /// <summary>
        /// Convenience overload that drops the failed-requirement list. A null list passes.
        /// </summary>
        public bool CheckGenericRequirements(object owner, List<Requirement> requirementsToCheck)
        {
            List<Requirement> failedRequirements = new List<Requirement>();
            return CheckGenericRequirements(owner, requirementsToCheck, out failedRequirements);
        }

        /// <summary>
        /// Returns a new list made of the old entries followed by the added one. The input list is
        /// not modified, and duplicates are not merged.
        /// </summary>
        public List<Requirement> AddRequirement(object owner, List<Requirement> requirementsBefore, Requirement requirementToAdd)
        {
            List<Requirement> requirementDelta = new List<Requirement>(requirementsBefore);
            requirementDelta.Add(requirementToAdd);
            return requirementDelta;
        }

        /// <summary>
        /// Copies every entry into a fresh Requirement carrying Value, NameId and RequirementType,
        /// so the caller's objects stay unchanged. It then hands the first copy whose type and
        /// NameId match requirementToRemove to GetRequirementValueDelta.
        /// </summary>
        public List<Requirement> GetRequirementDelta(object owner, List<Requirement> requirementsBefore, Requirement requirementToRemove)
        {
            List<Requirement> requirementDelta = new List<Requirement>();
            foreach (var requirementBefore in requirementsBefore)
            {
                requirementDelta.Add(new Requirement { Value = requirementBefore.Value, NameId = requirementBefore.NameId, RequirementType = requirementBefore.RequirementType });
            }

            Requirement deltaEntryToBeModified = null; 
            foreach (var deltaEntry in requirementDelta)
            {
                if (deltaEntry.RequirementType == requirementToRemove.RequirementType && deltaEntry.NameId == requirementToRemove.NameId)
                {
                    deltaEntryToBeModified = deltaEntry;
                    break;
                }
            }

            if (deltaEntryToBeModified != null)
            {
                GetRequirementValueDelta(owner, deltaEntryToBeModified);

            }

            return requirementDelta;
        }

        /// <summary>
        /// Single-requirement form: copies the three fields into a new Requirement and passes the
        /// copy to GetRequirementValueDelta.
        /// </summary>
        public Requirement GetRequirementDelta(object owner, Requirement requirementBefore)
        {
            var requirementDelta = new Requirement{NameId = requirementBefore.NameId, Value = requirementBefore.Value, RequirementType = requirementBefore.RequirementType};


            if (requirementDelta != null)
            {
                GetRequirementValueDelta(owner, requirementDelta);
            }

            return requirementDelta;
        }

        private void GetRequirementValueDelta(object owner, Requirement toModify)
        {
            
        }

        /// <summary>
        /// A null or empty list passes with an empty failed list. The checks run in list order and
        /// stop at the first failure, so failedRequirements holds at most that one entry, and later
        /// requirements are never evaluated.
        /// </summary>
        public bool CheckGenericRequirements(object owner, List<Requirement> requirementsToCheck, out List<Requirement> failedRequirements)
        {
            failedRequirements = new List<Requirement>();

            if (requirementsToCheck == null)
            {
                return true;
            }

            foreach (var req in requirementsToCheck)
            {
                if (!CheckRequirement(owner, req))
                {
                    failedRequirements.Add(req);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Treats the list as fail conditions: null or empty never triggers failure. Otherwise the
        /// result is true as soon as any condition does not hold. For example, one passing and one
        /// failing requirement returns true.
        /// </summary>
        public bool CheckFailRequirements(object owner, List<Requirement> failConditionRequirements)
        {
            if (failConditionRequirements == null
                || failConditionRequirements.Count == 0)
                return false;

            return !CheckGenericRequirements(owner, failConditionRequirements);
        }

        /// <summary>
        /// Looks in the table for the owner's exact runtime type, then for its direct base type
        /// only, so a class two levels below PlayerSharedGameData finds no checks. A requirement
        /// type with no registered check passes. The owner must not be null, since GetType is
        /// called on it.
        /// </summary>
        public bool CheckRequirement(object owner, Requirement req)
        {
            Func<object, Requirement, bool> check;
            if ((m_checkFunctionsByRequirement.ContainsKey(owner.GetType()) && m_checkFunctionsByRequirement[owner.GetType()].TryGetValue(req.RequirementType, out check))
                || (m_checkFunctionsByRequirement.ContainsKey(owner.GetType().BaseType) && m_checkFunctionsByRequirement[owner.GetType().BaseType].TryGetValue(req.RequirementType, out check)))
            {
                return check(owner, req);
            }

            return true;
        }

        public bool ExecuteRequirements(object owner, List<Requirement> requirements, string removeReason)
        {
            return false;
        }

        public bool ExecuteRequirements(object owner, List<Requirement> requirements, Dictionary<string, string> trackingDictionary)
        {
            return false;
        }

        /// <summary>
        /// Formats as type, NameId and Value separated by spaces, for example "Level max 10".
        /// </summary>
        public string ToString(Requirement req)
        {
            return req.RequirementType + " " + req.NameId + " " + req.Value;
        }

        /// <summary>
        /// Writes one line per requirement, each ending in a newline. An empty list gives an empty
        /// string.
        /// </summary>
        public string GetRequirementListString(List<Requirement> reqList)
        {
            string requirementListString = "";
            foreach (var requirement in reqList)
            {
                requirementListString += ToString(requirement);
                requirementListString += "\n";
            }
            return requirementListString;
        }

        /// <summary>
        /// Returns the Value of the first entry matching both type and NameId. A null list or no
        /// match returns 0, which callers cannot tell apart from a stored Value of 0.
        /// </summary>
        public float GetRequirementValue(List<Requirement> reqList, RequirementType type, string nameId)
        {
            if (reqList == null)
            {
                return 0f;
            }

            foreach (var requirement in reqList)
            {
                if (requirement.RequirementType == type && requirement.NameId == nameId)
                {
                    return requirement.Value;
                }
            }

            return 0f;
            
        }


        /// <summary>
        /// Keeps, in their original order, the requirements whose type is executable. A null input
        /// gives a new empty list.
        /// </summary>
        public List<Requirement> GetExecutableRequirements(List<Requirement> requirementsToCheck)
        {
            var result = new List<Requirement>();
            if (requirementsToCheck == null)
                return result;

            foreach (var req in requirementsToCheck)
            {
                if (IsExecutableRequirement(req.RequirementType))
                {
                    result.Add(req);
                }
            }

            return result;
        }

        /// <summary>
        /// A type counts as executable only when its numeric enum value is above 500, so 500 itself
        /// does not.
        /// </summary>
        private bool IsExecutableRequirement(RequirementType requirementType)
        {
            return (int)requirementType > 500;
        }
    }
}
