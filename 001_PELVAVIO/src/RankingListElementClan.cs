/*
 * Fills one row of a clan ranking list: rank, clan entry, a score label with the event score icon,
 * and reward previews for the rank. Rewards are rolled from the given loot drop tables with the
 * local player's level and loaded as UI item assets into the reward slots in order. Unlike the
 * player row, rewards are shown at any score, and no amount is set on the item displays.
 */
using System;
using System.Collections.Generic;
using Chimera.AssetManagement;
using Chimera.UI;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RankingListElementClan : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI m_rankLabel = null;
    [SerializeField] private TextMeshProUGUI m_scoreLabel = null;
    [SerializeField] private ClanListElement m_clanElement = null;
    [SerializeField] private List<Transform> m_rewardRoots = null;
    [SerializeField] private Image m_scoreIcon = null;

    /// <summary>
    /// Public field holding the last clan passed to SetData.
    /// </summary>
    public PublicClanSharedDataObject m_clanData;

    public void SetData(long points, int rank, List<LootDropTable> rankRewards, PublicClanSharedDataObject clan)
    {
        m_clanData = clan;
        m_rankLabel.text = "#" + rank;

        // Clearing first keeps a reused row from showing the rewards of an earlier rank.
        ClearRewardItems();

        m_clanElement.SetData(clan);
        
        m_scoreLabel.text = points.ToString();

        // If the provider has no object under that id, or the object is not a Sprite, the cast
        // yields null and SetScoreIcon hides the icon.
        SetScoreIcon(DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_EventScore") as Sprite);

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

                // As in the player row, Destroy takes effect at frame end, so this loop sees every
                // child.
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

        int i = 0;
        for(int j = 0; j < results.Count; j++)
        {
            // Results go to slots in order. A result with item type None is skipped without taking
            // a slot, and filling stops at the first null slot or when the slots run out.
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
            
            i++;
        }
    }
}
