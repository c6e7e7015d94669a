/*
 * Shows a player's avatar: an internal sprite looked up by name in the "AssetProviderSprites"
 * provider or an external texture, plus an optional frame, country flag, level label and rank
 * background. Callers fill it from a friend record with SetModel, from the local player's social
 * data with SetPlayerData, or reset it with SetInitialDefaultValues. Each of these paths goes
 * through SetInternalSprite and SetFrameSprite. SetInternalSprite, SetExternalTexture and
 * SetTexture switch which of the two icon objects is active. m_playerIcon and m_externalIcon must
 * be assigned, because several methods use them without a null check.
 */
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class AvatarDisplay : MonoBehaviour
{
    [Header("Forced Attributes")]
    [SerializeField]
    protected Image m_playerIcon;

    [SerializeField]
    protected RawImage m_externalIcon;

    /// <summary>
    /// When this is unassigned, SetFrameSprite returns at once, so a display with no frame image
    /// ignores frame names.
    /// </summary>
    [SerializeField]
    Image m_frameImage;

    /// <summary>
    /// Each field below is null-checked at every use, so a prefab may leave it unassigned.
    /// </summary>
    [Header("Can be null Attributes")]
    [SerializeField]
    protected Image m_countryFlag;

    [SerializeField]
    protected Image m_facebookIcon;

    [SerializeField]
    protected TMPro.TextMeshProUGUI m_playerLevelLabel;

    [SerializeField]
    protected Image m_rankBG;

    [SerializeField]
    protected Animator m_playerLevelAnimator;

    /// <summary>
    /// Fetched in Start and may be null. SetTexture clears the "Loading" flag only when it is
    /// present, so a call made before Start skips it.
    /// </summary>
    Animator m_animator;
    /// <summary>
    /// Friend record last passed to SetModel, returned by GetModel. SetModel stores even null, and
    /// SetInitialDefaultValues clears it.
    /// </summary>
    protected FriendSharedGameData m_model;

    void Start()
    {
        m_animator = GetComponent<Animator>();
    }

    public void SetInitialDefaultValues()
    {
        m_model = null;
        if (m_countryFlag != null)
        {
            m_countryFlag.gameObject.SetActive(false);
        }
        if (m_facebookIcon != null)
        {
            m_facebookIcon.gameObject.SetActive(false);
        }
        // The placeholder is set first. SetInternalSprite leaves m_playerIcon untouched when its
        // sprite fails to load, so in that case the placeholder stays visible.
        var defaultSprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("PlayerAvatar_00") as UnityEngine.Sprite;
        m_playerIcon.sprite = defaultSprite;
        SetInternalSprite(DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
        SetFrameSprite(DIContainer.Player.SocialEnvironment.Data.SelectedAvatarFrame);
    }

    public void SetFrameSprite(string frameName)
    {
        if (m_frameImage == null)
        {
            return;
        }

        // A null or empty name hides the frame, so no stale frame sprite is left showing.
        if (string.IsNullOrEmpty(frameName))
        {
            m_frameImage.gameObject.SetActive(false);
            return;
        }

        m_frameImage.gameObject.SetActive(true);

        var assetProvider = DIContainer.GetAssetProvider("AssetProviderSprites");

        // `as` yields null when the object is not a Sprite. The frame then stays active with no
        // sprite.
        var sprite = assetProvider.GetObject(frameName) as Sprite;

        m_frameImage.sprite = sprite;
    }

    public FriendSharedGameData GetModel()
    {
        return m_model;
    }

    public void SetModel(FriendSharedGameData model)
    {
        // The model is stored before the null check, so after a null model GetModel returns null
        // while the visuals keep their previous state.
        m_model = model;
        if (model == null)
        {
            Debug.LogError("FriendSharedGameData is null in AvatarDisplay");
            return;
        }
        SetLevelLabel(m_model.Data.Level);
        SetCountryFlag(m_model.Data.CountryFlagAssetId);
        if (m_facebookIcon != null)
        {
            m_facebookIcon.gameObject.SetActive(false);
        }
        SetInternalSprite(m_model.Data.InternalAvatarName);
        SetFrameSprite(model.Data.SelectedAvatarFrame);
    }

    /// <summary>
    /// With a name and an IconPlacementHandler on the flag image, this loads the adjusted name from
    /// "AssetProviderSocial". It never reactivates the flag, so visibility set earlier, for example
    /// by HideDisplayElements, is kept. An empty name or a missing handler hides the flag.
    /// </summary>
    void SetCountryFlag(string flag)
    {
        if (!string.IsNullOrEmpty(flag))
        {
            if (m_countryFlag != null)
            {
                var placementHandler = m_countryFlag.GetComponent<IconPlacementHandler>();
                if (placementHandler)
                {
                    var assetProvider = DIContainer.GetAssetProvider("AssetProviderSocial");
                    var sprite        = assetProvider.GetObject(placementHandler.GetIconNameAdjustments(flag)) as Sprite;
                    m_countryFlag.sprite = sprite;
                }
                else
                {
                    m_countryFlag.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (m_countryFlag != null)
            {
                m_countryFlag.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A live texture shows the external icon. A null or destroyed texture shows the internal icon
    /// again with its current sprite. Either way the animator's "Loading" flag is cleared.
    /// </summary>
    public void SetTexture(Texture texture)
    {
        // Unity's implicit bool on Object is false for both null and destroyed objects.
        if (texture)
        {
            if (m_playerIcon != null)
            {
                m_playerIcon.gameObject.SetActive(false);
            }
            if (m_externalIcon != null)
            {
                m_externalIcon.gameObject.SetActive(true);
                m_externalIcon.texture = texture;
            }
        }
        else
        {
            if (m_playerIcon != null)
            {
                m_playerIcon.gameObject.SetActive(true);
            }
            if (m_externalIcon != null)
            {
                m_externalIcon.gameObject.SetActive(false);
            }
        }
        if (m_animator)
        {
            m_animator.SetBool("Loading", false);
        }
    }

    public void SetInternalSprite(string spriteName, bool disableAlpha = false)
    {
        // A null or empty name falls back to the balancing InitialAvatarAsset.
        if (spriteName == null || spriteName == string.Empty)
        {
            DebugLog.Error("Setting sprite fallback");
            spriteName = DIContainer.Player.SocialEnvironment.BalancingData.InitialAvatarAsset;
        }
        // The direct cast throws InvalidCastException when the object is not a Sprite; a null
        // result passes through to the check below.
        var sprite = (UnityEngine.Sprite)DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName);
        if (sprite == null)
        {
            DebugLog.Error("PlayerIcon: Unable to load internal avatar: " + DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
            // When the sprite is missing, neither icon is changed.
            return;
        }
        m_externalIcon.gameObject.SetActive(false);
        m_playerIcon.gameObject.SetActive(true);
        m_playerIcon.sprite = sprite;
        // With no material, the Image uses its default UI material.
        if (disableAlpha)
        {
            m_playerIcon.material = null;
        }
    }

    public void SetExternalTexture(Texture texture)
    {
        // A null texture is ignored. Unlike SetTexture, this does not revert to the internal icon
        // or touch the animator.
        if (texture == null)
        {
            return;
        }

        m_externalIcon.gameObject.SetActive(true);
        m_playerIcon.gameObject.SetActive(false);
        m_externalIcon.texture = texture;
    }

    public void SetLevelLabel(int level)
    {
        if (m_playerLevelLabel != null)
        {
            m_playerLevelLabel.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(level);
        }

        if (m_playerLevelAnimator != null)
        {
            // "MaxLevel" is true once level reaches the rank item's maximum; for example, with a
            // maximum of 50, level 50 gives true and level 49 gives false.
            m_playerLevelAnimator.SetBool("MaxLevel", DIContainerLogic.InventoryService.GetMaxLevelForItem("item_levelable_player_rank") <= level);
        }
    }

    public void SetPlayerData(bool hideSocial, bool hideFlag, bool hideRank)
    {
        HideDisplayElements(hideSocial, hideFlag, hideRank);

        // For an external source nothing is set here and the icon keeps its state. The texture
        // comes only through SetExternalTexture or SetTexture.
        if (DIContainer.Player.SocialEnvironment.Data.Source == AvatarSource.External)
        {
        }
        else
        {
            SetInternalSprite(DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
        }

        if (!hideRank && m_playerLevelLabel != null)
        {
            // Plain ToString is used here instead of SetLevelLabel's formatting, and the
            // "MaxLevel" animator bool is not updated.
            m_playerLevelLabel.text = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService).ToString();
        }

        // This runs after HideDisplayElements, so hideSocial = false still ends with the icon
        // hidden.
        if (m_facebookIcon != null)
        {
            m_facebookIcon.gameObject.SetActive(false);
        }

        // With a name and a handler, the flag keeps the visibility HideDisplayElements gave it. An
        // empty name hides it even when hideFlag is false.
        SetCountryFlag(DIContainer.Player.Data.SocialEnvironment.CountyFlagAssetId);
        SetFrameSprite(DIContainer.Player.Data.SocialEnvironment.SelectedAvatarFrame);
    }

    /// <summary>
    /// Hides the social icon, the flag and the rank together.
    /// </summary>
    public void HideDisplayElements()
    {
        HideDisplayElements(true, true, true);
    }

    /// <summary>
    /// Each element is shown when its flag is false and hidden when it is true. The rank flag
    /// controls both the label and its background.
    /// </summary>
    public void HideDisplayElements(bool hideSocial, bool hideFlag, bool hideRank)
    {
        if (m_facebookIcon != null)
        {
            m_facebookIcon.gameObject.SetActive(!hideSocial);
        }
        if (m_countryFlag != null)
        {
            m_countryFlag.gameObject.SetActive(!hideFlag);
        }
        if (m_playerLevelLabel != null)
        {
            m_playerLevelLabel.gameObject.SetActive(!hideRank);
        }
        if (m_rankBG)
        {
            m_rankBG.gameObject.SetActive(!hideRank);
        }
    }
}
