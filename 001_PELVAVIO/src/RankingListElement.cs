/*
 * Fills one row of a league ranking list: rank label, the player's friend entry (self or another
 * player) with points, an optional score icon, and reward previews for the rank. Rewards are
 * rolled from the rank's loot drop tables with the local player's level and turned into inventory
 * items. They are then loaded as UI item assets into a fixed set of reward slots, each showing an
 * amount taken from the tables.
 */
using System.Collections.Generic;
using Chimera.AssetManagement;
using Chimera.UI;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RankingListElement : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_rankLabel = null;
    [SerializeField] private List<Transform> m_rewardRoots = null;
    [SerializeField] private Image m_scoreIcon = null;

    public FriendListElement m_friendData;

    /// <summary>
    /// The league balancing argument is dropped, and the call forwards to the overload without it.
    /// </summary>
    public void SetData(long points, int rank, List<LootDropTable> rewards, LeagueBalancingData leagueBalancing, FriendSharedGameData friendData, bool isPlayer, Sprite scoreIcon)
    {
        SetData(points, rank, rewards, friendData, isPlayer, scoreIcon);
    }

    public void SetData(long points, int rank, List<LootDropTable> rankRewards, FriendSharedGameData friendData, bool isPlayer, Sprite scoreIcon)
    {
        m_rankLabel.text = "#" + rank;

        // Old reward visuals are cleared on each call, so a reused row does not keep rewards from
        // its previous rank.
        ClearRewardItems();

        if (isPlayer)
        {
            m_friendData.SetSelfData();
        } else
        {
            m_friendData.SetData(friendData);
        }

        m_friendData.SetPoints(points);
        
        SetScoreIcon(scoreIcon);

        // Rows with zero or negative points end here, with their reward slots left empty.
        if (points <= 0)
        {
            return;
        }

        SetRewardItems(rank, rankRewards);
    }

    private void SetScoreIcon(Sprite icon)
    {
        if (icon == null)
        {
            if (m_scoreIcon != null)
            {
                m_scoreIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            if (m_scoreIcon != null)
            {
                m_scoreIcon.gameObject.SetActive(true);
                m_scoreIcon.sprite = icon;
            }
        }
    }

    private void SetScoreIcon(string assetProvider, string assetId)
    {
        // The icon stays hidden when the provider or the sprite is missing.
        m_scoreIcon.gameObject.SetActive(false);

        GenericAssetProvider assets = DIContainer.GetAssetProvider(assetProvider);
        if (assets == null)
        {
            return;
        }

        Sprite sprite = assets.GetObject(assetId) as Sprite;
        if (sprite == null)
        {
            return;
        }

        m_scoreIcon.gameObject.SetActive(true);
        m_scoreIcon.sprite = sprite;
    }

    private void ClearRewardItems()
    {
        foreach (Transform rewardRoot in m_rewardRoots)
        {
            if (rewardRoot == null)
            {
                continue;
            }

            foreach (Transform child in rewardRoot)
            {
                if (child == null)
                {
                    continue;
                }

                // Unity defers Destroy to the end of the frame, so removing children while
                // iterating the transform does not skip any.
                Destroy(child.gameObject);
            }
        }
    }

    private void SetRewardItems(int rank, List<LootDropTable> rewards)
    {
        if (rewards == null || rewards.Count < 1)
        {
            return;
        }

        List<LootDropResult> results = DIContainerLogic.LootService.GenerateLoot(rewards, DIContainer.Player.GetLevel(DIContainerLogic.InventoryService), DIContainer.Player);

        // i counts filled slots and j walks the loot results, so skipped results do not use up a
        // slot. With two slots and three results where the second has item type None, result 0
        // goes to slot 0 and result 2 to slot 1. Filling stops at the first null slot or once all
        // slots are used.
        int i = 0;
        for(int j = 0; j < results.Count; j++)
        {
            if (i >= m_rewardRoots.Count || m_rewardRoots[i] == null)
            {
                break;
            }

            IInventoryItemSharedGameData item = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(results[j].Level, results[j].NameId, results[j].Value, EquipmentSource.NoValue);

            if(item.ItemBalancing.ItemType == InventoryItemType.None)
            {
                continue;
            }

            BaseItemAsset itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);
            itemAsset.transform.SetParent(m_rewardRoots[i].transform, false);
            itemAsset.transform.localPosition = Vector3.zero;

            FlockerUIItemDisplay display = itemAsset as FlockerUIItemDisplay;
            if (display != null)
            {
                display.SetAmount(GetLootAmountFromLootDropTable(rewards, results[j].NameId));
            }

            i++;
        }
    }

    /// <summary>
    /// Returns the largest Amount among tables whose NameId matches, or 0 when none match. Two
    /// tables for the same item with amounts 5 and 10 give 10.
    /// </summary>
    private int GetLootAmountFromLootDropTable(List<LootDropTable> rewards, string nameID)
    {
        int amount = 0;

        foreach (LootDropTable table in rewards)
        {
            if (table.NameId == nameID && table.Amount > amount)
                amount = table.Amount;
        }

        return amount;
    }
}
