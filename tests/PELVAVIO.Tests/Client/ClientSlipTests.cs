/*
 * Each test builds only the services its rule needs: a balancing service with a few entries, an
 * inventory from ClientInventory on the client-only inventory service, or engine objects made
 * after EngineHost.Reset. Private fields and methods, and the internal OnlineLogicLayer type, are
 * reached by reflection. Tests that replace a DI static put it back in finally: the player and
 * timing service to their old values, and the inventory service to null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.DotNet.Services.Serializer;
using Chimera.Library.Components.DotNet.Types;
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using ChimeraWS.Shared.WebService.DTO;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Client.Logic.InventoryService;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.DTO.Authentication;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Map;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Tests.Shared;
using UnityEngine;
using Xunit;

namespace PELVAVIO.Tests.Client
{
    /// <summary>
    /// Client rules that once gave wrong results and run without the engine's art: the logic layer's answer when a
    /// response cannot be read, a map currency pickup's credit, an item or hotspot without balancing, a power-up the
    /// server sends, a loot item without its rarity animator, the request flag a mailbox category leaves, and a
    /// countdown label's end.
    /// </summary>
    [Collection("EngineHost")]
    public class ClientSlipTests
    {
        [Fact]
        public void LogicLayerReportsAnUnreadableResponseAsCriticalAndAReadOneAsSuccess()
        {
            // The out ErrorLog is discarded; the logger feeds the web client and the layer.
            ILogger logger = ErrorLog.Create(out ErrorLog _);
            // One protobuf serializer instance fills both serializer parameters of the web client.
            var serializer = new BinarySerializerProtoBufPrecompiledImpl(new PELVAVIO.Shared.Models.Serialization());
            var webClient = new ChWebServiceClient(new ChHttpClientWebRequestFactory(), serializer, serializer, new ChDtoSimpleQueue(),
                new ChResponsePublisher(logger), new ChHeaderUpdaterNullImpl(), new ChServiceStackWebServiceUrlBuilder(), logger,
                TimeSpan.FromSeconds(8), TimeSpan.FromSeconds(10), true);
            // OnlineLogicLayer is internal to the client; built as DIContainerWeb builds it.
            Type layerType = typeof(DIContainerWeb).Assembly.GetType("Assets.Scripts.Logic.OnlineLogicLayer");
            // Activator.CreateInstance is used because the layer type is only known at run time.
            object layer = Activator.CreateInstance(layerType, logger, "http://127.0.0.1:1", webClient,
                new GoogleInternetConnectionChecker(new ChHttpClientWebRequestFactory()), "1.0.0", "1.0.0");
            // The method is generic over the answer and the response DTO. Closing it on these two
            // types lets a converter of matching type be passed.
            MethodInfo forward = layerType.GetMethod("ForwardResponseAndSetStateToLoggedIn")
                .MakeGenericMethod(typeof(GenericSharedDataObject), typeof(SetPlayerAgeResponseDTO));

            GenericSharedDataObject failed = null;
            // This converter throws, so reading the response fails.
            Func<SetPlayerAgeResponseDTO, GenericSharedDataObject> unreadable = r => throw new InvalidOperationException("unreadable");
            // Arguments in order: the callback that captures the answer, false, status 200, an
            // empty DTO and the converter.
            forward.Invoke(layer, new object[] { (Action<GenericSharedDataObject>)(o => failed = o), false, 200, new SetPlayerAgeResponseDTO(), unreadable });
            GenericSharedDataObject read = null;
            Func<SetPlayerAgeResponseDTO, GenericSharedDataObject> readable = r => new GenericSharedDataObject();
            forward.Invoke(layer, new object[] { (Action<GenericSharedDataObject>)(o => read = o), false, 200, new SetPlayerAgeResponseDTO(), readable });

            // A throw while reading reaches the callback as a Critical answer instead of escaping
            // the call. If the callback had not run, failed would be null and this line would
            // fail.
            Assert.Equal(SharedDataBaseObject.NetworkError.Critical, failed.ServerError);
            Assert.Equal(SharedDataBaseObject.NetworkError.Success, read.ServerError);
        }

        [Fact]
        public void InstantlyCollectedCurrencyIsCreditedOnce()
        {
            EngineHost.Reset();
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            // The main camera carries the MainCamera tag that Camera.main looks up; the UI camera
            // gets its own tag.
            new GameObject("MainCamera").AddComponent<Camera>().tag = "MainCamera";
            new GameObject("UICamera").AddComponent<Camera>().tag = "UICamera";
            var uiRootObject = new GameObject("UIRoot");
            uiRootObject.AddComponent<UILoader>();
            uiRootObject.AddComponent<UIRoot>();

            ILogger logger = ErrorLog.Create(out ErrorLog _);
            var balancing = new BalancingDataService();
            // One currency item, listed both as an inventory item and as a basic item, and later
            // the inventory definition.
            var items = new List<IInventoryItemBalancingData> { new BasicItemBalancingData { NameId = "item_currency_soft", ItemType = InventoryItemType.Currency } };
            balancing.SetBalancingDataList(items)
                .SetBalancingDataList(new List<BasicItemBalancingData> { (BasicItemBalancingData)items[0] })
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_inventory" } });
            InventoryGameData inventory = ClientInventory(balancing, logger, out IInventoryService inventoryService);
            var player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject()).SetInventory(inventory);
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // The service and player are set globally for code that reads them through DI.
            DIContainerLogic.InventoryService = inventoryService;
            DIContainer.Player = player;
            try
            {
                // A 25-coin item with id 1 for the pickup to credit.
                IInventoryItemSharedGameData coins = inventoryService.GenerateNewInventoryItemGameData(1, "item_currency_soft", 25);
                var pickup = new GameObject("Coins").AddComponent<CurrencyMapItemDisplay>();
                pickup.SetItem(coins);

                // The pickup is resolved at once and then a frame runs. The balance must be 25; a
                // second credit in that frame would make it 50 and fail the test.
                pickup.InstantResolveCollection();
                EngineHost.RunFrame(0.02f);

                Assert.Equal(25, inventoryService.GetItemValue(inventory, "item_currency_soft"));
            }
            finally
            {
                DIContainerLogic.InventoryService = null;
                DIContainer.Player = previousPlayer;
            }
        }

        /// <summary>An empty player inventory on the client's own inventory service.</summary>
        private static InventoryGameData ClientInventory(BalancingDataService balancing, ILogger logger, out IInventoryService inventoryService)
        {
            // All providers come from the one balancing service, FixedClock is the clock, and the
            // logger's Log and Error take the service's messages.
            inventoryService = new InventoryServiceClientOnlyImpl().InitializeInventoryService(new FixedClock(),
                balancing.GetBalancingDataProvider<IInventoryItemBalancingData>(), balancing.GetBalancingDataProvider<BasicItemBalancingData>(),
                balancing.GetBalancingDataProvider<ContainerItemBalancingData>(), balancing.GetBalancingDataProvider<FlockerBalancingData>(),
                balancing.GetBalancingDataProvider<QuestItemBalancingData>(), balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>(),
                balancing.GetBalancingDataProvider<NonStackableItemBalancingData>(), balancing.GetBalancingDataProvider<GenericLevelProgressionBalancingData>(),
                balancing.GetBalancingDataProvider<TimerBalancingData>(), balancing.GetBalancingDataProvider<NpcItemBalancingData>(), logger.Log, logger.Error);
            var inventory = new InventoryGameData(new InventorySharedDataObject { NameId = "player_inventory" }, balancing.GetBalancingDataProvider<InventoryBalancingData>());
            // The inventory is tied to the service before its dictionary is filled from its own
            // data.
            inventory.SetInventoryService(inventoryService);
            inventory.FillDictionary(inventory.Data);
            return inventory;
        }

        [Fact]
        public void AnItemWithoutClientBalancingIsLeftOutWhenTheServersChangesAreMerged()
        {
            ILogger logger = ErrorLog.Create(out ErrorLog _);
            var balancing = new BalancingDataService();
            // Only the inventory definition is given, so item_currency_unknown has no balancing on
            // the client.
            balancing.SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_inventory" } });
            InventoryGameData inventory = ClientInventory(balancing, logger, out IInventoryService inventoryService);

            BasicItemSharedGameData.SynchBasicItemSharedDataDeltas(inventory, inventoryService,
                new List<BasicItemSharedDataObject> { new BasicItemSharedDataObject { NameId = "item_currency_unknown", Value = 5 } });

            // A value of 0 shows the delta of 5 was dropped, without any exception.
            Assert.Equal(0, inventoryService.GetItemValue(inventory, "item_currency_unknown"));
        }

        [Fact]
        public void APowerUpTheServerSendsIsAddedToTheInventory()
        {
            ILogger logger = ErrorLog.Create(out ErrorLog _);
            var balancing = new BalancingDataService();
            // The power-up is listed only as an inventory item, not in a BasicItemBalancingData
            // list.
            var items = new List<IInventoryItemBalancingData> { new BasicItemBalancingData { NameId = "item_powerup_heal", ItemType = InventoryItemType.PowerUp } };
            balancing.SetBalancingDataList(items)
                .SetBalancingDataList(new List<InventoryBalancingData> { new InventoryBalancingData { NameId = "player_inventory" } });
            InventoryGameData inventory = ClientInventory(balancing, logger, out IInventoryService inventoryService);

            BasicItemSharedGameData.SynchBasicItemSharedDataDeltas(inventory, inventoryService,
                new List<BasicItemSharedDataObject> { new BasicItemSharedDataObject { NameId = "item_powerup_heal", Value = 1 } });

            // The delta's value of 1 becomes the item's value.
            Assert.Equal(1, inventoryService.GetItemValue(inventory, "item_powerup_heal"));
        }

        [Fact]
        public void ScoutedHotspotsWithoutBalancingGetNoMarker()
        {
            EngineHost.Reset();
            var scoutTarget = new GameObject("ScoutTarget").AddComponent<ScoutTargetMarker>();
            // The null is cast to pick the constructor that takes hotspot balancing data.
            var hotspot = new ScoutTargetHotspotSharedGameData((ScoutTargetHotspotBalancingData)null, new ScoutTargetHotspotSharedDataObject { NameId = "hotspot_unknown" });

            // An empty result means the hotspot gets no marker, and no exception is thrown.
            Assert.Empty(scoutTarget.GenerateScoutTargetHotspots(new List<ScoutTargetHotspotSharedGameData> { hotspot }));
        }

        [Fact]
        public void ALootItemWithoutARarityAnimatorIsSetUp()
        {
            EngineHost.Reset();
            var uiChild = new GameObject("Rewards").AddComponent<UIChild>();
            uiChild.m_RenderTextureManager = new GameObject("RenderTextures").AddComponent<RenderTextureManager>();
            var loot = new GameObject("EggLoot").AddComponent<FlockerLootItem>();
            var item = new BasicItemGameData(new BasicItemBalancingData { NameId = "item_currency_soft" }, new BasicItemSharedDataObject { NameId = "item_currency_soft" });

            // Record.Exception returns null when SetData throws nothing; that is all this test
            // asserts.
            Assert.Null(Record.Exception(() => loot.SetData("", 1, item, uiChild, new GameObject("TextureRenderer"), null)));
        }

        [Fact]
        public void ClickingTheReadMessageCategoryLeavesTheServerFreeForTheNextRequest()
        {
            EngineHost.Reset();
            new GameObject("MonoBehaviourRegistry").AddComponent<MonoBehaviourRegistry>();
            new GameObject("UIRoot").AddComponent<UIRoot>();
            // The flag starts false, and the Read category's click must leave it false.
            DIContainerWeb.IsRequestRunningOnServerSilent = false;
            var category = new GameObject("ReadMessages").AddComponent<MessageCategory>();
            // m_category is private and is set to Read by reflection.
            typeof(MessageCategory).GetField("m_category", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(category, MessageSortingCategory.Read);

            category.CategoryClicked();

            Assert.False(DIContainerWeb.IsRequestRunningOnServerSilent);
        }

        [Fact]
        public void ACountdownHiddenAndShownAgainStillCallsBackWhenItEnds()
        {
            EngineHost.Reset();
            var clock = new FixedClock();
            var balancing = new BalancingDataService();
            // A 60-second cooldown that starts at the fixed clock's current time.
            balancing.SetBalancingDataList(new List<TimerBalancingData> { new TimerBalancingData { NameId = "timer_event", TimerType = TimerType.Cooldown, Duration = 60 } });
            var timer = new TimerSharedGameData(new TimerSharedDataObject { NameId = "timer_event", StartTimeStamp = clock.GetCurrentTimestamp() },
                new SharedServices(balancing, new System.Random(1), ErrorLog.Create(out ErrorLog _), clock).Inventory, clock);
            ITimingService previousTiming = DIContainer.TimingService;
            PlayerSharedGameData previousPlayer = DIContainer.Player;
            // The fixed clock becomes the global timing service, and a bare player is set; both
            // are restored in finally.
            DIContainer.TimingService = clock;
            DIContainer.Player = new PlayerSharedGameData();
            try
            {
                var display = new GameObject("Timer").AddComponent<TimerDisplay>();
                // The private label field gets a TextMeshProUGUI on the same object.
                typeof(TimerDisplay).GetField("m_textLabel", BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(display, display.gameObject.AddComponent<TMPro.TextMeshProUGUI>());
                bool finished = false;
                display.StartCountDown(timer, TimerDisplayMode.ShortWithoutSecondsAbrevation, () => finished = true);
                // One quarter-second frame lets the countdown begin before the object is hidden.
                EngineHost.RunFrame(0.25f);

                // Deactivating the object stops the coroutines running on its components, so
                // reactivating it is the case under test.
                display.gameObject.SetActive(false);
                display.gameObject.SetActive(true);
                // The clock jumps 61 seconds, one past the 60-second duration, so the timer is
                // over.
                clock.Now = clock.Now.AddSeconds(61);
                // Eight frames of 0.25 seconds each, two seconds in all, give the display time to
                // see the end and call back.
                for (int frame = 0; frame < 8; frame++)
                    EngineHost.RunFrame(0.25f);

                Assert.True(finished);
            }
            finally
            {
                DIContainer.TimingService = previousTiming;
                DIContainer.Player = previousPlayer;
            }
        }
    }
}
