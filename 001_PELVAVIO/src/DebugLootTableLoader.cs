/*
 * A debug combo box listing every loot table from balancing data, keyed by NameId. Picking one
 * rolls that table 10,000 times on the client through LootService, with logging silenced. It
 * counts each distinct item/value result, including nested content, and logs each count with its
 * average per roll.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using UnityEngine.UI;

/////////////////////////
//// Loot Tables /////
/////////////////////////
public class DebugLootTableLoader : ComboBoxAction
{
    [SerializeField]
    TextMeshProUGUI m_label;

    public void Awake()
    {
        m_label.text = "Choose Loot Table to check";
    }

    /// <summary>
    /// Dictionary.Add throws if two loot tables share a NameId.
    /// </summary>
    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        var balancingDataList = new List<LootBalancingData>();
        var list = DIContainerBalancing.LootBalancingDataProvider.GetBalancingDataList();
        foreach (var lootBalancingData in list)
        {
           balancingDataList.Add(lootBalancingData); 
        }
        var items = new Dictionary<string, ComboBoxItemAction>();
        foreach (var data in balancingDataList)
        {
            var lootBalancingData = data;
            // The lambda captures this iteration's table, so each entry rolls its own table.
            var action = new ComboBoxItemAction(() => RollLootTableAction(lootBalancingData));
            items.Add(lootBalancingData.NameId, action);
        }
        return items;
    }

    public void RollLootTableAction(LootBalancingData lootTableBalancing)
    {
        //make a map
        var resultRolls = new Dictionary<string, int>();
        
        //hide all logs while rolling
        var inventoryServiceLog = DIContainerLogic.InventoryService.Log;
        var inventoryServiceLogError =  DIContainerLogic.InventoryService.LogError;
        var lootServiceLog = DIContainerLogic.LootService.Log;
        var lootServiceLogError = DIContainerLogic.LootService.LogError;

        // Swaps in no-op delegates so 10,000 rolls don't flood the log. The saved delegates are
        // put back after the loop.
        DIContainerLogic.InventoryService.Log = s => { };
        DIContainerLogic.InventoryService.LogError = s => { };
        DIContainerLogic.LootService.Log = s => { };
        DIContainerLogic.LootService.LogError = s => { };

        //create 10k rolls
        const int amountRoll = 10000;
        for (int idx = 0; idx < amountRoll; idx++)
        {
            var dropTable = new LootDropTable {NameId = lootTableBalancing.NameId, Amount = 1};
            // Each roll asks for one drop of the table at level 1 for the current player, computed
            // locally with no server request.
            var dropResultList = DIContainerLogic.LootService.GenerateLoot(new List<LootDropTable>{dropTable}, 1, DIContainer.Player);
            AddContentToLog(dropResultList, resultRolls);   
        }
        
        //show logs again
        DIContainerLogic.InventoryService.Log = inventoryServiceLog;
        DIContainerLogic.InventoryService.LogError = inventoryServiceLogError;
        DIContainerLogic.LootService.Log = lootServiceLog;
        DIContainerLogic.LootService.LogError = lootServiceLogError;
        
        //sum:
        int sum = 0;
        foreach (var kv in resultRolls)
        {
            sum += kv.Value;
        }
        
        //create log message
        var logMessage = "Throw Result:\n";
        foreach (var kv in resultRolls)
        {
            logMessage += kv.Key + 
                          " Amount: " + kv.Value +
                          " Average drops: " + kv.Value / (float) amountRoll + "\n";
        }
        DebugLog.Log(logMessage);
    }

    
    //Adds the resolve Item name and value to the dictionary. this is used to count then random drops.
    private void AddContentToLog(List<LootDropResult> loot, Dictionary<string, int> resultCount)
    {
        foreach (var dropResult in loot)
        {
            // The key joins id and value, so the same item with different values is counted
            // separately, e.g. "item_currency_soft Value 50".
            var dropValue = dropResult.NameId + " Value " + dropResult.Value;
            if (!resultCount.ContainsKey(dropValue))
            {
                resultCount.Add(dropValue, 0);
            }
            resultCount[dropValue]++;

            if (dropResult.Content != null)
            {
                // Recurses into nested content, so a container drop and each drop inside it are
                // all counted.
                AddContentToLog(dropResult.Content, resultCount);
            }
        }
    }
}
