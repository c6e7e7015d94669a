/*
 * Runs each server rule directly through ServerLogic on an in-process world, with no network, and
 * checks the results through callbacks and the player's currency values. Each call hands its
 * answer to a callback that stores it in a local, and the asserts read that local at once, so
 * these tests rely on the callback running before the call returns. xUnit creates a new instance
 * per test, so every test starts from a fresh ServerWorld and its new player, and the world's
 * clock can be moved by setting Now. The expected numbers are changes from the start's 100 soft
 * and 10 hard.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using TNTServerLogic.vLatest;
using Xunit;

namespace PELVAVIO.Tests.Server
{
    /// <summary>
    /// One test per job of the server rules, each through ServerLogic on a player made by
    /// ServerLogicPlayer.CreateNewPlayer (100 soft, 10 hard, three flockers).
    /// </summary>
    public class ServerLogicTests
    {
        private readonly ServerWorld m_world = new ServerWorld();

        private FlockerSharedGameData Flocker(string nameId)
        {
            // Find returns null when no flocker of that balancing name is left; the fusion test
            // uses this to show the source was consumed.
            return (FlockerSharedGameData)m_world.Player.Inventory.Items[InventoryItemType.Flocker].Find(f => f.ItemBalancing.NameId == nameId);
        }

        [Fact]
        public void DailyLoginCalendarIsClaimedOncePerDay()
        {
            DailyLoginSharedDataObject calendar = m_world.Logic.ServerLogicDailyLogin.GenerateDailyLoginCalendar(m_world.Context);
            Assert.Equal("calendar_start", calendar.NameId);
            // The start calendar holds two days of loot.
            Assert.Equal(2, calendar.DailyLoot.Count);

            UpdateDailyLoginCalenderSharedDataObject claim = null;
            m_world.Logic.ServerLogicDailyLogin.ClaimReward(m_world.Context, calendar, r => claim = r);
            Assert.Equal(1, claim.DailyLoginCalender.Progression);
            // The first claim gives day one's loot: soft goes from 100 to 150.
            Assert.Equal(150, m_world.Value("item_currency_soft"));

            // A second claim on the same day is ignored: progression stays 1 and hard stays at its
            // start of 10.
            m_world.Logic.ServerLogicDailyLogin.ClaimReward(m_world.Context, calendar, r => claim = r);
            Assert.Equal(1, claim.DailyLoginCalender.Progression);
            Assert.Equal(10, m_world.Value("item_currency_hard"));

            // Moving the clock past a full day opens the next claim; day two adds 5 hard, from 10
            // to 15.
            m_world.Clock.Now = m_world.Clock.Now.AddDays(1).AddMinutes(1);
            m_world.Logic.ServerLogicDailyLogin.ClaimReward(m_world.Context, calendar, r => claim = r);
            Assert.Equal(2, claim.DailyLoginCalender.Progression);
            Assert.Equal(15, m_world.Value("item_currency_hard"));
        }

        [Fact]
        public void ShopOfferIsBoughtWithEnoughCurrencyAndRefusedWithTooLittle()
        {
            BuyShopOfferSharedDataObject bought = null;
            // The soft pack trades 5 hard for 50 soft: hard goes from 10 to 5, soft from 100 to
            // 150.
            m_world.Logic.ServerLogicShop.BuyOfferFromShop(m_world.Context, "offer_soft_pack", r => bought = r);
            Assert.Equal(BuyShopOfferError.None, bought.Error);
            Assert.Equal(5, m_world.Value("item_currency_hard"));
            Assert.Equal(150, m_world.Value("item_currency_soft"));

            BuyShopOfferSharedDataObject refused = null;
            // With only 5 hard left the big pack is refused; FailedRequirement names the currency
            // that fell short, and neither balance moves.
            m_world.Logic.ServerLogicShop.BuyOfferFromShop(m_world.Context, "offer_big_pack", r => refused = r);
            Assert.Equal(BuyShopOfferError.OfferNotBuyable, refused.Error);
            Assert.Equal("item_currency_hard", refused.FailedRequirement.NameId);
            Assert.Equal(5, m_world.Value("item_currency_hard"));
            Assert.Equal(150, m_world.Value("item_currency_soft"));
        }

        [Fact]
        public void FlockerIsFusedIntoAnotherAndSoldButTheLastOneStays()
        {
            FlockerSharedGameData red = Flocker("flocker_red");
            FuseFlockerResultSharedDataObject fused = null;
            // Blue is the source and red the target: red reaches level 2 with 50 experience, blue
            // leaves the inventory and the fusion costs 30 soft, from 100 to 70.
            m_world.Logic.ServerLogicTown.FuseFlockers(m_world.Context, Flocker("flocker_blue"), red, new List<int>(), r => fused = r);
            Assert.Equal(FuseFlockerResult.None, fused.Error);
            Assert.Equal(2, red.Data.Level);
            Assert.Equal(50, red.Data.Experience);
            Assert.Null(Flocker("flocker_blue"));
            Assert.Equal(70, m_world.Value("item_currency_soft"));

            SellFlockerResultSharedDataObject sold = null;
            // Selling green pays 40 soft, from 70 to 110.
            m_world.Logic.ServerLogicTown.SellFlocker(m_world.Context, Flocker("flocker_green"), new List<int>(), r => sold = r);
            Assert.Equal(SellFlockerError.None, sold.Error);
            Assert.Equal(110, m_world.Value("item_currency_soft"));

            // Blue was fused away and green sold, so red is the last of the three start flockers
            // and is refused.
            m_world.Logic.ServerLogicTown.SellFlocker(m_world.Context, red, new List<int>(), r => sold = r);
            Assert.Equal(SellFlockerError.OnlyOneFlockerLeft, sold.Error);
            Assert.NotNull(Flocker("flocker_red"));
        }

        [Fact]
        public void CombatIsStartedFromTheHotspotTemplateAndEndedWithItsLoot()
        {
            CombatStartSharedDataObject start = null;
            // The selected flocker list is copied into a new list before it is handed to the
            // combat.
            m_world.Logic.ServerLogicCombat.StartCombat(m_world.Context, "hotspot_pigs", 0, 1, new List<int>(m_world.Player.SelectedFlockerList), "", "map_forest", "", r => start = r);
            Assert.Equal(CombatStartError.None, start.Error);
            // The hotspot's template gives one wave with a single participant, the small pig.
            CombatParticipantSharedDataObject pig = Assert.Single(start.Wave.Participants);
            Assert.Equal("pig_small", pig.NameId);

            // The pig is added to the defeated list before ending; with it the end is a victory
            // and the loot brings soft from 100 to 150.
            start.DefeatedParticipants.Add(pig);
            CombatEndSharedDataObject end = null;
            m_world.Logic.ServerLogicCombat.EndCombat(m_world.Context, start, false, r => end = r);
            Assert.True(end.Victory);
            Assert.Equal(150, m_world.Value("item_currency_soft"));
        }

        [Fact]
        public void ScoutTargetsSpawnOnFreeLocationsOfUnlockedZones()
        {
            SpawnScoutTargetsSharedDataObject spawned = null;
            m_world.Logic.ServerLogicMap.SpawnScoutTargets(m_world.Context, r => spawned = r, false);
            // One target spawns, on location_1, and is stored in the player's scout targets.
            ScoutTargetSharedDataObject target = Assert.Single(spawned.NewScoutTargets);
            Assert.Equal("scout_pigs", target.NameId);
            Assert.Equal("location_1", target.SpawnLocationId);
            Assert.Single(m_world.Player.ScoutTargets);

            // The only location is taken now, so a second spawn finds no place.
            m_world.Logic.ServerLogicMap.SpawnScoutTargets(m_world.Context, r => spawned = r, false);
            Assert.Empty(spawned.NewScoutTargets);
        }

        [Fact]
        public void TutorialIsFinishedOnceItsRequirementsHold()
        {
            GenericSharedDataObject result = null;
            // An unknown tutorial id comes back as a request error in the result, not as an
            // exception.
            m_world.Logic.ServerLogicTutorial.FinishTutorial(m_world.Context, "tutorial_unknown", r => result = r);
            Assert.Equal(GenericSharedError.RequestError, result.Error);

            m_world.Logic.ServerLogicTutorial.FinishTutorial(m_world.Context, "tutorial_intro", r => result = r);
            Assert.Equal(GenericSharedError.None, result.Error);
            // Finishing the intro tutorial pays 5 hard, from 10 to 15.
            Assert.Equal(15, m_world.Value("item_currency_hard"));
        }

        [Fact]
        public void QuestIsResolvedByItsTriggerThenConfirmedAndRewardedOnce()
        {
            QuestLogSharedGameData questLog = m_world.Player.QuestLog;
            GenericSharedDataObject spawned = null;
            // Forcing the spawn adds the quest already accepted and reports one quest change.
            m_world.Logic.ServerLogicQuests.SpawnQuestForced(m_world.Context, "quest_buy", r => spawned = r);
            QuestSharedGameData quest = questLog.GetQuestGameDataByName("quest_buy");
            Assert.Equal(QuestStatusType.NewAndAccepted, quest.Data.Status);
            Assert.Single(spawned.QuestChanges.QuestChanges);

            ConfirmAndRewardQuestSharedDataObject confirm = null;
            m_world.Logic.ServerLogicQuests.ConfirmAndRewardQuest(m_world.Context, quest.Data, r => confirm = r);
            // Confirming before the task is done is refused with QuestNotFinished.
            Assert.Equal(ConfirmAndRewardQuestError.QuestNotFinished, confirm.Error);

            // Buying the offer is the quest's only task; the quest resolves and rolls its loot.
            m_world.Logic.ServerLogicShop.BuyOfferFromShop(m_world.Context, "offer_soft_pack", r => { });
            Assert.Equal(QuestStatusType.Resolved, quest.Data.Status);
            Assert.Equal(TaskDoneState.Completed, quest.Tasks[0].Data.Status);

            // The buy cost 5 hard (10 to 5), and the reward brings hard back to 10, so the quest
            // pays 5 hard.
            m_world.Logic.ServerLogicQuests.ConfirmAndRewardQuest(m_world.Context, quest.Data, r => confirm = r);
            Assert.Equal(ConfirmAndRewardQuestError.None, confirm.Error);
            Assert.Equal(10, m_world.Value("item_currency_hard"));
            // A rewarded quest leaves the log, and its single change reports Removed.
            Assert.Null(questLog.GetQuestGameDataByName("quest_buy"));
            Assert.Equal(QuestStatusType.Removed, Assert.Single(confirm.QuestChanges.QuestChanges).Status);
        }

        [Fact]
        public void LootTableIsRolledIntoTheInventory()
        {
            GenericSharedDataObject result = null;
            // Amount 2 on this table raises soft by 100, from 100 to 200, and the answer lists the
            // changed basic items.
            m_world.Logic.ServerLogicShop.AddLootTable(m_world.Context, new LootDropTable { NameId = "loot_day_soft", Amount = 2 }, new Dictionary<string, string>(), 1, r => result = r);
            Assert.Equal(200, m_world.Value("item_currency_soft"));
            Assert.NotEmpty(result.InventoryChanges.BasicItems);
        }

        [Fact]
        public void ManagedFrequentUpdateRunsItsJobsAndSkipsThoseOnCooldown()
        {
            // Fetching messages waits for the server context, which never answers here: its
            // cooldown keeps the job from running.
            m_world.Services.Inventory.AddOrUpdateTimer(m_world.Player.Inventory, ServerLogicManagedFrequentUpdate.TIMER_FETCH_MESSAGES_ID, m_world.Clock.GetCurrentTimestamp());

            ManagedFrequentUpdateSharedDataObject update = null;
            m_world.Logic.ServerLogicManagedFrequentUpdate.ExecuteManagedFrequentUpdate(m_world.Context, new List<FrequentUpdateJob>(), false, "",
                new List<string>(), new List<string>(), "", "", new List<string>(), r => update = r);
            Assert.NotNull(update);
            // Scout spawning runs although no jobs were passed in, and it adds the one target that
            // fits location_1.
            Assert.True(update.FrequentUpdateJobsToApply[FrequentUpdateJob.SpawnScoutTargets]);
            // FetchMessages is missing from the dictionary altogether, not present as false.
            Assert.False(update.FrequentUpdateJobsToApply.ContainsKey(FrequentUpdateJob.FetchMessages));
            Assert.Single(m_world.Player.ScoutTargets);
        }
    }
}
