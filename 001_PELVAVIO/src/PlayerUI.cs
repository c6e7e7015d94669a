/*
 * Fills the player's info panel from DIContainer.Player. Start calls SetPlayerInfo, which sets the
 * avatar and level and then calls SetSocialInfo for the name and clan. Any serialized field left
 * unset is skipped, and nothing changes while no player exists. Awake registers the panel in
 * MonoBehaviourRegistry and OnDestroy removes it.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The player's own info panel: avatar, name and level, and the social part with the clan.
/// </summary>
public class PlayerUI : MonoBehaviour
{
    public AvatarDisplay m_playerAvatar;

    [SerializeField]
    private TextMeshProUGUI m_playerName;
    [SerializeField]
    private TextMeshProUGUI m_playerLevel;
    [SerializeField]
    private TextMeshProUGUI m_clanName;
    [SerializeField]
    private ClanBannerElement m_clanBanner;

    private void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<PlayerUI>(this);
    }

    private void Start()
    {
        SetPlayerInfo();
    }

    private void OnDestroy()
    {
        // Skipped when the registry instance no longer exists, as can happen while objects are
        // being destroyed together.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PlayerUI>();
        }
    }

    public void SetPlayerInfo()
    {
        if (DIContainer.Player == null)
        {
            return;
        }
        if (m_playerAvatar != null)
        {
            m_playerAvatar.SetPlayerData(true, false, false);
        }
        if (m_playerLevel != null)
        {
            // The level is derived through the inventory service on every call rather than cached,
            // so calling SetPlayerInfo again shows the current value.
            m_playerLevel.text = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService).ToString();
        }
        SetSocialInfo();
    }

    /// <summary>
    /// Name and clan; without a clan the clan name is empty and the banner is hidden.
    /// </summary>
    public void SetSocialInfo()
    {
        if (DIContainer.Player == null)
        {
            return;
        }
        if (m_playerName != null)
        {
            m_playerName.text = DIContainer.Player.SocialEnvironment.Data.SocialPlayerName;
        }

        // Both checks are needed: if IsInClan is true while CurrentClan is null, the .Data reads
        // below would throw, so the panel treats that case as having no clan.
        bool inClan = DIContainer.Player.SocialEnvironment.IsInClan() && DIContainer.Player.SocialEnvironment.CurrentClan != null;
        if (m_clanName != null)
        {
            m_clanName.text = inClan ? DIContainer.Player.SocialEnvironment.CurrentClan.Data.Name : string.Empty;
        }
        if (m_clanBanner != null)
        {
            m_clanBanner.SetData(inClan ? DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner : null);
        }
    }
}
