/*
 * Shows one placed player in the arena view: avatar, score, and Animator parameters for rank, a
 * show trigger and whether this is the local player. Clicking opens the PlayerInfo UI state and
 * fills it with either the local player's info or this player's data.
 */
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PvPArenaDetailedPlayer : MonoBehaviour
{
    private Animator m_animator = null;

    private AvatarDisplay m_avatarDisplay = null;
    private FriendSharedGameData m_player = null;
    [SerializeField] private TextMeshProUGUI m_scoreLabel = null;

    private void Start()
    {
        // SetData uses both cached references, so it must not be called before Start has run.
        m_animator = this.GetComponent<Animator>();
        m_avatarDisplay = this.GetComponentInChildren<AvatarDisplay>();
    }
    
    public void SetData(FriendSharedGameData player, int score, int rank)
    {
        m_player = player;

        m_avatarDisplay.SetModel(m_player);
        m_scoreLabel.text = score.ToString();
        m_animator.SetInteger("Rank", rank);
        m_animator.SetTrigger("Show");
        m_animator.SetBool("IsPlayer", m_player.Data.SocialId == DIContainer.Player.Data.SocialEnvironment.SocialId);
    }

    public void OnPlayerClicked()
    {
        // The state is added before the registry lookup, and the lookup needs PlayerInfoMainUI to
        // be registered by then.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().AddUiState("PlayerInfo");
        PlayerInfoMainUI playerInfoMainUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI>();

        // The local player is detected by social id, as for IsPlayer in SetData.
        if (m_player.Data.SocialId == DIContainer.Player.Data.SocialEnvironment.SocialId)
        {
            playerInfoMainUI.SetLocalPlayerInfo("arena");
        }
        else
        {
            playerInfoMainUI.SetData(m_player, false);
        }
    }
}
