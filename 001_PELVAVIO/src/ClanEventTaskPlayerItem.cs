/*
 * Shows one player slot on a clan task card. SetPlayerData fills the avatar and the name from
 * friend data. SetData snaps the animator straight to a finished or unfinished state, and Finish
 * plays the trigger used while progress is being animated.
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

public class ClanEventTaskPlayerItem : MonoBehaviour
{
    [SerializeField]
    private Animator m_animator;
    [SerializeField]
    private AvatarDisplay m_avatarDisplay;
    [SerializeField]
    private TextMeshProUGUI m_playerName;
    [SerializeField]
    private TextMeshProUGUI m_rewardAmount;

    FriendSharedGameData m_friend;

    private bool m_finished;
    
    /// <summary>
    /// Sets the final state directly through one of two triggers, while Finish animates the change.
    /// </summary>
    public void SetData(bool finished)
    {
        m_finished = finished;
        if (finished)
        {
            m_animator.SetTrigger("SetFinished");
        }
        else
        {
            m_animator.SetTrigger("SetUnfinished");
        }
    }

    internal void SetPlayerData(FriendSharedGameData friend)
    {
        m_friend = friend;
        m_avatarDisplay.SetModel(m_friend);
        m_playerName.text = m_friend.Data.SocialPlayerName;
    }

    internal void Finish()
    {
        m_animator.SetTrigger("Finish");
    }
}
