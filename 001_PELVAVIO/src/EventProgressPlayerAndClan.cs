/*
 * Shows a player's event progress next to their clan's. SetData hands the player values to the
 * nested EventProgressPlayer and the clan values to SetClanData. SetClanData triggers one of three
 * animator states: locked while the clan feature is not unlocked, no-clan while the player is in
 * no clan, and normal otherwise. Only the normal state fills in clan rank, score, banner and
 * reward slots.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using TMPro;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine.UI;

public class EventProgressPlayerAndClan : MonoBehaviour
{
    [SerializeField]
    private EventProgressPlayer m_progressPlayer;
    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private TextMeshProUGUI m_clanScore;
    [SerializeField]
    private TextMeshProUGUI m_clanRank;
    [SerializeField]
    private ClanBannerElement m_clanBanner;
    [SerializeField]
    private GameObject m_joinClanObject;
    [SerializeField]
    private List<BasicUIItemDisplay> m_rewards;
    [SerializeField]
    private List<Animator> m_rewardsHighlightAnimator;

    public void SetData(PublicPlayerSharedDataObject player, int score, int rank, List<LootDropTable> rewardList, ClanBanner clanBanner, int clanRank, int clanScore, List<LootDropTable> clanRewardList)
    {
        m_progressPlayer.SetData(player, score, rank, rewardList);
        SetClanData(clanBanner, clanScore, clanRank, clanRewardList);
    }

    public void SetClanData(ClanBanner clanBanner, int clanScore, int clanRank, List<LootDropTable> clanRewardList)
    {
        if (!DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService))
        {
            m_animator.SetTrigger("State_Locked");
        }
        else if (!DIContainer.Player.SocialEnvironment.IsInClan())
        {
            m_animator.SetTrigger("State_NoClan");

            // Binding 1 is chosen only when the player fails the age gate and the age-gate check
            // has already run; a failed gate that was never checked keeps binding 0.
            int bindingId = 0;
            if (!DIContainer.Player.CanPassAgeGate(DIContainerLogic.RequirementService) 
                && DIContainer.Player.IsAgeGateCheckAlreadyDone())
            {
                bindingId = 1;
            }           
            // The switcher is optional: when none exists under the join object, no binding is
            // switched.
            ColorBindingSwitcher colorBindingSwitcher = m_joinClanObject.GetComponentInChildren<ColorBindingSwitcher>();
            if (colorBindingSwitcher != null)
            {
                colorBindingSwitcher.SwitchBinding(bindingId);
            }
        }
        else
        {
            m_animator.SetTrigger("State_Normal");

            // IsRanked is false for a clan score of 0, so a clan without points shows as unranked
            // even though its rank text is still written.
            m_animator.SetBool("IsRanked", clanScore > 0);
            m_clanRank.text = clanRank.ToString();
            if (m_clanScore != null) m_clanScore.text = clanScore.ToString();
            m_clanBanner.SetData(clanBanner);

            SetReward(clanRewardList);
        }
    }

    public void OnJoinClanClicked()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<EventDetailsMainUI>().OnJoinClanClicked();
    }

    private void SetReward(List<LootDropTable> rewardList)
    {
        if (m_rewards == null) return;

        // Rewards come from generating loot from the clan tables and turning the result into
        // inventory items, which fill the slots in list order.
        List<LootDropResult> lootResult = DIContainerLogic.LootService.GenerateLoot(rewardList, 1, DIContainer.Player);
        List<IInventoryItemSharedGameData> itemList = DIContainerLogic.LootService.GetItemsFromLoot(lootResult, true, EquipmentSource.NoValue);

        // m_rewardsHighlightAnimator is indexed alongside m_rewards, so it needs at least as many
        // entries. With three slots and two items, slots 0 and 1 show their items with highlights
        // on, and slot 2 is hidden with its highlight off.
        for (int i = 0; i < m_rewards.Count; i++)
        {
            if (itemList.Count > i)
            {
                m_rewardsHighlightAnimator[i].SetBool("Visible", true);
                m_rewards[i].gameObject.SetActive(true);
                m_rewards[i].SetItem(itemList[i]);
            }
            else
            {
                m_rewardsHighlightAnimator[i].SetBool("Visible", false);
                m_rewards[i].gameObject.SetActive(false);
            }
        }
    }
}
