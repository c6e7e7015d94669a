using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedGameData.Messages;
using UnityEngine;

/// <summary>
/// Shows a friend's friendship level with a bar that is 2 to 66 units wide, plus an optional
/// overlay for XP a message adds.
/// </summary>
public class FriendshipDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_level;

    [SerializeField]
    private RectTransform m_barCurrent;

    [SerializeField]
    private RectTransform m_barFill;

    [SerializeField]
    private GameObject m_removedIcon;

    public void SetData(IMailboxMessageSharedGameData data)
    {
        // Runs first so that hiding, or showing the friend's current level, happens before the
        // message-specific values override it.
        SetData(data.Sender);

        if (data.Sender != null && DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", data.Sender.Data.SocialId, out NonStackableItemSharedGameData friendship))
        {
            LootDropResult prevXP = data.Data.FriendshipXPOnReceive;
            int amount = data.BalancingData.FriendshipXPToAdd;
            int nextLevelXP = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_friendship", friendship.Data.Level);

            // Without XP captured on receive, the level and bar keep the values from the friend
            // overload.
            if (prevXP != null)
            {
                m_level.text = prevXP.Level.ToString();
                // Maps XP onto 64 usable units above a 2-unit minimum; e.g. 30 of 120 XP gives
                // 30/120*64+2 = 18.
                m_barCurrent.SetWidth(1f * prevXP.Value / nextLevelXP * (66 - 2) + 2);
                // The fill includes the added XP, clamped to a full bar; e.g. 30+120 of 120 XP
                // gives 66.
                m_barFill.SetWidth(Mathf.Min(1f, 1f * (prevXP.Value + amount) / nextLevelXP) * (66 - 2) + 2);
            }
        }
    }
    public void SetData(FriendSharedGameData friend)
    {
        m_removedIcon.SetActive(false);
        m_level.transform.parent.gameObject.SetActive(true);

        // Senders that are no longer in the friend list hide the whole display.
        if (friend == null || friend.Data == null || !DIContainer.Player.SocialEnvironment.Friends.ContainsKey(friend.Data.SocialId))
        {
            gameObject.SetActive(false);
        }
        else
        {
            if (!DIContainerLogic.InventoryService.TryGetNonStackableItem(DIContainer.Player.Inventory, "item_levelable_friendship", friend.Data.SocialId, out NonStackableItemSharedGameData friendship))
            {
            }

            gameObject.SetActive(true);
            // With no friendship item the lookup uses level 1, while the label shows 0.
            int nextLevelXP = DIContainerLogic.InventoryService.GetNeededXPForNextItemLevel("item_levelable_friendship", friendship != null ? friendship.Data.Level : 1);

            m_level.text = friendship != null ? friendship.Data.Level.ToString() : "0";
            m_barCurrent.SetWidth(1f * (friendship != null ? friendship.ItemValue : 0) / nextLevelXP * (66 - 2) + 2);
            m_barFill.SetWidth(0);
        }
    }
}
