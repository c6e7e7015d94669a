/*
 * A click fills the loot root with one display per entry in m_itemList, then fires the "Open"
 * animation trigger 0.2 seconds later. The m_collected flag makes repeat clicks do nothing.
 */
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class ChestLootItem :  RenderTextureLootItem
{
    [SerializeField]
    private Transform m_lootRoot;

    public override void OnClicked()
    {
        if (m_collected)
            return;

        // The flag is set before spawning, so a second click, even during the 0.2 second delay,
        // spawns no more entries.
        m_collected = true;

        foreach (var item in m_itemList)
        {
            GameObject gm = Instantiate(DIContainer.GetAssetProvider("AssetProviderItemsUI").GetObject("ChestContent") as GameObject);
            gm.transform.SetParent(m_lootRoot, false);

            BasicUIItemDisplay lootItem = gm.GetComponent<BasicUIItemDisplay>();
            lootItem.SetItem(item);
        }

        Invoke(nameof(SpawnContent), 0.2f);
    }

    void SpawnContent()
    {
        GetComponent<Animator>().SetTrigger("Open");
    }
}
