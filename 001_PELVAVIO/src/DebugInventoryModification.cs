/*
 * A debug panel that grants currencies, items, flockers, player rank and points to the current
 * player by asking the server to add loot tables. Slider callbacks truncate their float value into
 * integer fields, and the matching Add methods build a LootDropTable with a fixed item id and that
 * amount. They then start ExecuteAddLootTableOnServer. That coroutine shares
 * DIContainerWeb.IsRequestRunningOnServer with the rest of the client as a one-request-at-a-time
 * guard. The batch flocker grant filters the balancing list by the two filter label texts and
 * feeds the matches one by one through the same coroutine. Flocker level-up and clan contribution
 * use other logic-layer calls and their own result callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;
/////////////////////////
//// Inventory Cheats ///
/////////////////////////
public class DebugInventoryModification : MonoBehaviour
{
    [SerializeField] 
    private TextMeshProUGUI m_colorFilterLabel;
    [SerializeField] 
    private TextMeshProUGUI m_evolutionFilterLabel;
    [SerializeField] 
    private TextMeshProUGUI m_playerRankXPTotalLabel;
    
    /// <summary>
    /// Amounts chosen by the sliders; each stays 0 until its slider first reports a value.
    /// </summary>
    private int softCurrencyAmount;
    private int hardCurrencyAmount;
    private int socialCurrencyAmount;
    private int gachaVoucherAmount;
    private int evolutionMaterialAmount;
    private int rankToAdd;
    private int clanContributionToAdd;
    private int pvpPointsToAdd;
    private int eventsPointsToAdd;
    private int arenaTicketsBasicToAdd;
    private int arenaTicketsFreeToAdd;
    /// <summary>
    /// Level for created flockers and progression amount start at 99 and 5 before any slider is
    /// moved.
    /// </summary>
    private int levelToAdd = 99;
    private int progressionToAdd = 5;

    /// <summary>
    /// Unity calls this when a renderer on this object becomes visible, so the XP label is rebuilt
    /// from the current inventory each time the panel shows.
    /// </summary>
    private void OnBecameVisible()
    {
        UpdatePlayerRankXPTotal();
    }
	

    public void NewSliderValueSoftCurrency(float sliderValue)
    {
        // The cast truncates toward zero, so a slider at 12.9 stores 12.
        softCurrencyAmount = (int)sliderValue;
    }

    public void AddSoftCurrency()
    {
        // Level 1 is passed because currency grants have no level. If a request is already
        // running, the coroutine exits and the click does nothing.
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable {NameId = "item_currency_soft", Amount = softCurrencyAmount}, 1));
    }

    public void AddAwesomeShopNpc()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable {NameId = "item_npc_merchant_01", Amount = 1}, 1));
    }

    public void AddDungeonKey()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable {NameId = "item_key_dungeon", Amount = 1}, 1));
    }

    /// <summary>
    /// Each failed check below logs an error and returns before any server call, so the cheat only
    /// works while the UI is in the FlockerDetails state with a flocker shown.
    /// </summary>
    public void LevelUpFlocker()
    {
        //check if you are in flocker detail state:
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot == null)
        {
            Debug.LogError("UIRoot is null");
            return;
        }
        if (uiRoot.CurrentState != "FlockerDetails")
        {
            Debug.LogError("Not in FlockerDetails : " + uiRoot.CurrentState);
            return;
        }
        FlockerDetailsUI flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        if (flockerDetails == null)
        {
            Debug.LogError("FlockerDetails is null");
            return;
        }
        var flocker = flockerDetails.GetFlocker();
        if (flocker == null)
        {
            Debug.LogError("no flocker set in flockerDetails");            
            return;
        }
        // This call does not set or check IsRequestRunningOnServer. Its result is applied in
        // OnLevelUpFlockerFinished.
        DIContainerWeb.LogicLayer.LevelUpFlockerCheat(flocker, OnLevelUpFlockerFinished);
    }

    public void OnLevelUpFlockerFinished(GenericSharedDataObject result)
    {
        // Writes the server's result into the local player model so inventory and quest/task state
        // match the server.
        result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);
    }

    public void NewSliderValueHardCurrency(float sliderValue)
    {
        hardCurrencyAmount = (int)sliderValue;
    }

    public void AddHardCurrency()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable {NameId = "item_currency_hard", Amount = hardCurrencyAmount}, 1));
    }

    public void NewSliderValueSocialCurrency(float sliderValue)
    {
        socialCurrencyAmount = (int)sliderValue;
    }

    public void AddSocialCurrency()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_currency_social", Amount = socialCurrencyAmount }, 1));
    }

    public void NewSliderValueGachaVoucher(float sliderValue)
    {
        gachaVoucherAmount = (int)sliderValue;
    }

    public void AddGachaVoucher()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_currency_gacha_voucher", Amount = gachaVoucherAmount }, 1));
    }

    public void NewSliderValueEvolutionMaterial(float sliderValue)
    {
        evolutionMaterialAmount = (int)sliderValue;
    }

    public void AddEvolutionMaterial()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "loot_debug_evolution_material", Amount = evolutionMaterialAmount }, 1));
    }
    //setlevel for create flocker
    public void NewSliderValueLeveledFlockers(float sliderValue)
    {
        levelToAdd = (int)sliderValue;
    }

    public void AddDebugFlockersOfLevel()
    {
        // The filter is read from the labels once, at click time; changing the labels afterwards
        // does not alter a batch already running.
        StartCoroutine(AddFlockerListtoInventory(GetFilteredFlockerList()));
    }
    
    /// <summary>
    /// Requests go one by one because ExecuteAddLootTableOnServer drops any request made while
    /// another is in flight.
    /// </summary>
    IEnumerator  AddFlockerListtoInventory(List<FlockerBalancingData> flockers)
    {
        foreach (var item in flockers)
        {
            // Waits for the previous grant to finish. The nested coroutine sets the flag before
            // its first yield, so the next pass blocks until that grant completes.
            yield return new WaitUntil(() => !DIContainerWeb.IsRequestRunningOnServer);
            AddDebugSpecificFlockerOfLevel(item.NameId);
            // A one-second gap between grants.
            yield return new WaitForSeconds(1.0f);
        }
    }

    public List<FlockerBalancingData> GetFilteredFlockerList()
    {
        var resultFlockerList = new List<FlockerBalancingData>();
        
        // Strips the fixed label prefixes and lowercases the rest. "Evolution: 1" becomes "1" and
        // "Color: All" becomes "all"; "all" turns that filter off.
        var currentEvolution = m_evolutionFilterLabel.text.Replace("Evolution: ", string.Empty).ToLower();
        var currentColor = m_colorFilterLabel.text.Replace("Color: ", string.Empty).ToLower();
        var allFlockers = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingDataList();
        foreach (var flocker in allFlockers)
        {
            //Filter color:
             if (currentColor != "all" && flocker.BirdType.ToLower() != currentColor)
                 continue;
             //Filter evolution:
             if (currentEvolution != "all" && currentColor != "crystal" && !(flocker.NameId.Contains("_e" + currentEvolution)))
                 continue;
             resultFlockerList.Add(flocker);
        }
        return resultFlockerList;
    }

    public void AddDebugSpecificFlockerOfLevel(string flockerId)
    {
        // Clamps the slider level to the range implied by the evolution tag in the id. "_e0" caps
        // at 20, "_e1" is held to 20–50 and "_e2" is raised to at least 50. With levelToAdd 99, an
        // "_e1" flocker gets 50; with 10, an "_e2" flocker gets 50.
        var level = levelToAdd;
        if (flockerId.Contains("_e0") && level > 20)
        {
            level = 20;
        }

        if (flockerId.Contains("_e1") && level < 20)
        {
            level = 20;
        }

        if (flockerId.Contains("_e1") && level > 50)
        {
            level = 50;
        }

        if (flockerId.Contains("_e2") && level < 50)
        {
            level = 50;
        }

        // Checked last, so any id containing "crystal" gets level 1 whatever its evolution tag.
        if (flockerId.Contains("crystal"))
        {
            level = 1;
        }
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = flockerId, Amount = 1 }, level));
    }

    public void NewSliderValuePlayerRank(float sliderValue)
    {
        rankToAdd = (int)sliderValue;
    }

    public void AddPlayerRank()
    {
        // Passes UpdatePlayerRankXPTotal as the callback, so the label refreshes only after a
        // successful grant.
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_levelable_player_rank", Amount = rankToAdd }, 1, UpdatePlayerRankXPTotal));
    }

    /// <summary>
    /// The label reads "currentXP/pointsForNextRank (total)". The "/next" part is dropped when no
    /// balancing exists for the next rank. Nothing happens when no label is assigned.
    /// </summary>
    public void UpdatePlayerRankXPTotal()
    {
        if (m_playerRankXPTotalLabel != null)
        {
            var currentPlayerRank = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
            var balancingDataProvider = DIContainerBalancing.GenericLevelProgressionBalancingDataProvider;
            // Ids use three-digit ranks, so rank 4 looks up "level_player_rank_005" for the next
            // rank.
            var levelProgressionBalancing = balancingDataProvider.GetBalancingData("level_player_rank_" + (currentPlayerRank + 1).ToString("000"));
            var currentXP = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_levelable_player_rank");
            m_playerRankXPTotalLabel.text = currentXP.ToString();
            if (levelProgressionBalancing != null)
            {
                m_playerRankXPTotalLabel.text += "/" + levelProgressionBalancing.PointsForLevel;
            }
            //calc total:
            var pointTotalXP = 0;
            // Sums PointsForLevel for ids 000 through the current rank inclusive, skipping missing
            // entries, then adds current XP. If ranks 000–002 give 0, 100 and 200 and XP is 30,
            // the total is 330.
            for (int i = 0; i <= currentPlayerRank; i++)
            {
                levelProgressionBalancing = balancingDataProvider.GetBalancingData("level_player_rank_" + i.ToString("000"));
                if (levelProgressionBalancing != null)
                {
                    pointTotalXP += levelProgressionBalancing.PointsForLevel;
                }
            }
            pointTotalXP += currentXP;
            m_playerRankXPTotalLabel.text += " (" + pointTotalXP + ")";
        }
    }

    public void NewSliderValueClanContribution(float sliderValue)
    {
        clanContributionToAdd = (int)sliderValue;
    }

    public void AddClanContribution()
    {
        // Buys a fixed debug shop offer. This path does not use the IsRequestRunningOnServer
        // guard.
        DIContainerWeb.LogicLayer.BuyOfferFromShop("offer_misc_clan_contribution_debug_max", OnClanOfferBought);
    }

    void OnClanOfferBought(BuyShopOfferSharedDataObject buyShopOfferSharedDataObject)
    {
        // Applies the purchase locally first. The clan refresh after it runs only when both
        // ContentLoader and its CronJobInvoker exist; otherwise it returns quietly.
        buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
        
        var contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        if (contentLoader == null)
        {
            return;
        }
        
        var cronJobInvoker = contentLoader.GetComponent<CronJobInvoker>();
        if (cronJobInvoker == null)
        {
            return;
        }
        
        cronJobInvoker.InvokeUpdateClan();
    }

    public void NewSliderValuePlayerProgression(float sliderValue)
    {
        progressionToAdd = (int)sliderValue;
    }

    //new magic item_levelable_player_progress

    public void AddPlayerProgression()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_levelable_player_progress", Amount = progressionToAdd }, 1));
    }
    //set pvp  item_points_pvpscore
    
    public void NewSliderValuePvPPoints(float sliderValue)
    {
        pvpPointsToAdd = (int)sliderValue;
    }

    public void AddPvPPoints()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_points_pvpscore", Amount = pvpPointsToAdd }, 1));
    }

   // set event item_points_eventscore

    public void NewSliderValueEventPoints(float sliderValue)
    {
        eventsPointsToAdd = (int)sliderValue;
    }

    public void AddEventPoints()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_points_eventscore", Amount = eventsPointsToAdd }, 1));
    }

    public void NewSliderValueArenaTicketBasic(float sliderValue)
    {
        arenaTicketsBasicToAdd = (int)sliderValue;
    }

    public void AddArenaTicketsBasic()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_currency_arena_ticket_basic", Amount = arenaTicketsBasicToAdd }, 1));
    }

    public void NewSliderValueArenaTicketFree(float sliderValue)
    {
        arenaTicketsFreeToAdd = (int)sliderValue;
    }

    public void AddArenaTicketsFree()
    {
        StartCoroutine(ExecuteAddLootTableOnServer(new LootDropTable { NameId = "item_currency_arena_ticket_free", Amount = arenaTicketsFreeToAdd }, 1));
    }

    /// <summary>
    /// Static, so any MonoBehaviour can run it with StartCoroutine. levelToAdd is forwarded to the
    /// server as the loot level. The callback runs only after a successful, applied grant.
    /// </summary>
    public static IEnumerator ExecuteAddLootTableOnServer(LootDropTable lootToDropTable, int levelToAdd, Action callback = null)
    {
        // If another request is in flight, this exits without sending anything and without calling
        // the callback.
        if (DIContainerWeb.IsRequestRunningOnServer)
            yield break;

        DIContainerWeb.IsRequestRunningOnServer = true;

        GenericSharedDataObject addLootTableSharedDataObject = null;
        // The request carries the metadata AddReason=cheat.
        var metaDictionary = new Dictionary<string, string> { { "AddReason", "cheat" } };
        DIContainerWeb.LogicLayer.AddLootTable(lootToDropTable, metaDictionary, levelToAdd, o => { addLootTableSharedDataObject = o; });

        // Polls once per frame until AddLootTable's callback assigns a result; until then the
        // guard flag stays set.
        while (addLootTableSharedDataObject == null)
        {
            yield return null;
        }
        var succes = DIContainerWeb.GetAndHandleServerErrors(addLootTableSharedDataObject.ServerError);
        if (!succes)
        {
            // On a server error the flag is cleared and the method exits without applying changes
            // or invoking the callback.
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        addLootTableSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);

        foreach (var change in addLootTableSharedDataObject.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
        {
            // Refreshes one UI element per changed currency, named "CurrenciesDisplay." plus the
            // currency key.
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().RefreshUIElement("CurrenciesDisplay." + change.Key);
        }

        var mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
        if (mapUI != null)
        {
            mapUI.UpdateScoutDisplay();
        }
        var playerIcon = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>();
        if (playerIcon != null)
        {
            playerIcon.UpdatePlayerIcon();
        }

        // Cleared before the callback runs, so the callback may start another request.
        DIContainerWeb.IsRequestRunningOnServer = false;

        if (callback != null)
        {
            callback();
        }
    }

}
