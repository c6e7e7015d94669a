/*
 * Shows one entry as either a bonus point amount or a friend's avatar and name. SetBonus and
 * SetFriend switch the points root and the player root to opposite states, so whichever of them
 * was called last decides what the entry shows.
 */
using UnityEngine;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;

public class ClanEventTaskBlindPlayerEntry : MonoBehaviour
{
    [SerializeField]
    [Header("Player")]
    private GameObject m_playerRoot;
    [SerializeField]
    private AvatarDisplay m_avatarDisplay;
    [SerializeField]
    private TextMeshProUGUI m_playerName;

    [Header("Points")]
    [SerializeField]
    private GameObject m_pointsRoot;
    [SerializeField]
    private ResourceDisplay m_resourceDisplay;

    public void SetBonus(int amount)
    {
        m_pointsRoot.SetActive(true);
        m_playerRoot.SetActive(false);
        m_resourceDisplay.SetModel(string.Empty, amount);
    }

    public void SetFriend(FriendSharedGameData friendSharedGameData)
    {
        m_pointsRoot.SetActive(false);
        m_playerRoot.SetActive(true);
        m_avatarDisplay.SetModel(friendSharedGameData);
        m_playerName.text = friendSharedGameData.Data.SocialPlayerName;
    }
}
