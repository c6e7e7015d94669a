/*
 * Fills a fixed list of slots with the items produced by running the offer's contents through the
 * loot service, one item per slot in order.
 */
using UnityEngine;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

public class SpecialOfferContent : MonoBehaviour
{
    [SerializeField]
    List<BaseSpecialOfferSlot> m_slots;

    /// <summary>
    /// Slots past the item count are deactivated and null slots are skipped; generated items beyond
    /// the slot count are not shown.
    /// </summary>
    public void SetData(OfferBalancingData offer)
    {
        List<Requirement> missingItems;
        var lootDropResults = DIContainerLogic.LootService.GenerateLoot(offer.OfferContents, 1, DIContainer.Player, out missingItems); 
        List<IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(lootDropResults, false);

        for(int i = 0; i < m_slots.Count; ++i)
        {
            if(m_slots[i] == null)
            {
                continue;
            }

            if(i >= items.Count)
            {
                m_slots[i].gameObject.SetActive(false);
            }
            else
            {
                m_slots[i].SetData(items[i]);
            }
        }
    }
}

/// <summary>
/// Groups a container object with its offer slots so both can be set in the inspector.
/// </summary>
[System.Serializable]
public class SpecialOfferHorizontalSlice
{
    public GameObject m_Container;
    public List<BaseSpecialOfferSlot> m_OfferSlots;
}
