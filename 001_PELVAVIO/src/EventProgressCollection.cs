/*
 * Fills the collection progress widget: the score label, then one reward slot per reward key. Keys
 * are walked from the highest down to 1, so slot 0 gets the highest key. Each slot shows its
 * threshold, how far the score has progressed since the previous threshold, and one item generated
 * from its loot table.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

public class EventProgressCollection : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_score;
    [SerializeField] private List<CollectionReward> m_rewardSlots;

    public void SetData(int score, List<KeyedLootDropTable> rewards, List<KeyedLootDropTable> ranking)
    {
        m_score.text = score.ToString();
        
        int startAmount = 0;
        int previousValue = 0;
        for (int i = rewards.Count; i > 0; i--)
        {
            KeyedLootDropTable lootDrop = GetLootDropFromKeyedTable(i, rewards);
            KeyedLootDropTable rankDrop = GetLootDropFromKeyedTable(i, ranking);
            // For example, thresholds 100 and then 300 with a score of 60 give 0.6 for the first
            // slot and 0 for the second.
            float percent = Mathf.Clamp01((score - previousValue) / (rankDrop.Amount - (float)previousValue));
            List<LootDropTable> lootDropList = new List<LootDropTable>();
            lootDropList.Add(new LootDropTable() { NameId = lootDrop.NameId, Amount = lootDrop.Amount});
            var reward = DIContainerLogic.LootService.GetItemsFromLoot(DIContainerLogic.LootService.GenerateLoot(lootDropList, 1, DIContainer.Player), true, EquipmentSource.NoValue);
            // Only the first generated item is shown, even when the error is logged.
            if (reward.Count != 1) Debug.LogError("There are more then 1 items generated - that should not happen");
            m_rewardSlots[startAmount].SetData(rankDrop.Amount, percent, reward[0], i == 2, i == 1);
            previousValue = rankDrop.Amount;
            startAmount++;
        }
    }
    
    public KeyedLootDropTable GetLootDropFromKeyedTable(int key, List<KeyedLootDropTable> list)
    {
        foreach (KeyedLootDropTable kv in list)
        {
            if (kv.KeyId == key)
            {
                return kv;
            }
        }

        DebugLog.Error(GetType(), $"Could not find key with value: {key}");
        return null;
    }
}
