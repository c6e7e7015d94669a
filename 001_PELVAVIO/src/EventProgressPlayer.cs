/*
 * Fills one leaderboard row with a player's name, avatar, rank, an optional score, and rewards
 * generated from the given loot tables.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;

public class EventProgressPlayer : MonoBehaviour
{
    [SerializeField] private Animator m_animator;
    [SerializeField] private AvatarDisplay m_avatarDisplay;
    [SerializeField] private TextMeshProUGUI m_playerName;
    [SerializeField] private TextMeshProUGUI m_score;
    [SerializeField] private TextMeshProUGUI m_rank;
    [SerializeField] private List<PELVAVIO.Client.Loot.BasicUIItemDisplay> m_rewards;
    [SerializeField] private List<Animator> m_rewardsHighlightAnimator;

    public void SetData(PublicPlayerSharedDataObject player, int score, int rank, List<LootDropTable> rewardList)
    {
        // A score of zero or below marks the row as unranked.
        m_animator.SetBool("IsRanked", score > 0);
        m_playerName.text = player.SocialPlayerName;
        if (m_score != null)
        {
            m_score.text = score.ToString();
        }
        m_rank.text = rank.ToString();
        m_avatarDisplay.SetModel(new FriendSharedGameData(player));

        SetReward(rewardList);
    }

    /// <summary>
    /// Generates the loot once and fills reward slots in order, hiding slots past the number of
    /// items. The highlight animator list is indexed alongside m_rewards, so it needs at least as
    /// many entries. A missing m_rewards list skips all of this.
    /// </summary>
    private void SetReward(List<LootDropTable> rewardList)
    {
        if (m_rewards == null) return;
        
        var finalRewards = DIContainerLogic.LootService.GenerateLoot(rewardList, 1, DIContainer.Player);
        var rewards = DIContainerLogic.LootService.GetItemsFromLoot(finalRewards, true, EquipmentSource.NoValue);
        for (int i = 0; i < m_rewards.Count; i++)
        {
            if (rewards.Count > i)
            {
                m_rewardsHighlightAnimator[i].SetBool("Visible", true);
                m_rewards[i].gameObject.SetActive(true);
                m_rewards[i].SetItem(rewards[i]);
            }
            else
            {
                m_rewardsHighlightAnimator[i].SetBool("Visible", false);
                m_rewards[i].gameObject.SetActive(false);
            }
        }
    }
}
