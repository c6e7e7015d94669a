/*
 * Builds one reward marker. It shows the point value, toggles the primary and bonus markers, and
 * replaces the slot's content with a new loot display made from the drop table's name id and
 * amount.
 */
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Client;
using TMPro;
using PELVAVIO.Client.Loot;

public class CollectionRewardMarker : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_value;
    [SerializeField]
    private Transform m_rewardSlot;
    [SerializeField]
    private GameObject m_lootPrefab;
    [SerializeField]
    private GameObject m_primaryMarker;
    [SerializeField]
    private GameObject m_bonusMarker;

    public void SetData(KeyedLootDropTable reward, int points, bool bonus, bool primary)
    {
        m_value.text = points.ToString();
        m_primaryMarker.SetActive(primary);
        m_bonusMarker.SetActive(bonus);
        CreateLootItem(reward);
    }

    private void CreateLootItem(KeyedLootDropTable reward)
    {
        // Old children are destroyed first so repeated SetData calls leave only the new item;
        // Destroy is deferred to the end of the frame, so childCount stays stable during the loop.
        for (int i = 0; i < m_rewardSlot.childCount; i++)
        {
            Destroy(m_rewardSlot.GetChild(i).gameObject);
        }

        var newItem = Instantiate(m_lootPrefab);

        // SetParent keeps the world transform by default, so the item is reset to unit scale, no
        // rotation and centred anchors at the slot origin.
        newItem.transform.SetParent(m_rewardSlot);
        newItem.transform.localScale = new Vector3(1, 1, 1);
        newItem.transform.localRotation = Quaternion.identity;
        newItem.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        newItem.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);

        var pos = newItem.transform.localPosition;
        pos.z = pos.y = pos.x = 0;

        newItem.GetComponent<RectTransform>().anchoredPosition3D = pos;
        
        // The item is generated at level 0 only for display, from the table's name id and amount.
        IInventoryItemSharedGameData itemToShow = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(level: 0, nameId: reward.NameId, value: reward.Amount, source: EquipmentSource.NoValue);

        newItem.GetComponent<BasicUIItemDisplay>().SetItem(itemToShow);
    }
}
