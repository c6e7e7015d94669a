/*
 * Drives one full inventory tile for a flocker: SetData stores the flocker and owning inventory
 * UI, then UpdateData redraws the color binding, rarity stars and portrait and refreshes each
 * overlay marker. Marker objects are created lazily through GenerateMarker and then reused, shown
 * or hidden by animator triggers, except the adventure marker, which is destroyed when no
 * adventure holds the flocker. The root animator's IsLoaded flag stays false until a full redraw
 * succeeds. OnClicked clears the new-flocker state and opens the details screen, using the team
 * flags set by SetLeaderSkillFlags.
 */
using System;

using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using Chimera;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.BalancingData;

public class InventoryFlockerSlot : SeperatedAxisScrollRectContent
{
    private const string FUSIONMARKER = "FlockerInventorySlot_FusionMarker";
    private const string NEWMARKER = "FlockerInventorySlot_NewMarker";
    private const string TEAMMARKER = "FlockerInventorySlot_TeamMarker";

    [SerializeField]
    private List<GameObject> m_rarityStars;

    [SerializeField]
    private Animator m_rootAnimator;

    [SerializeField]
    private Animator m_loadingSpinnerAnimator;

    [SerializeField]
    private FlockerLevelDisplay m_levelDisplay = null;

    [SerializeField]
    private Image m_flockerPortrait = null;

    [SerializeField]
    private Transform m_markerRoot = null;

    [SerializeField]
    private Transform m_shinyRoot = null;

    [SerializeField]
    private ColorBindingSwitcher m_colorBindingSwitcher = null;

    [SerializeField]
    private GameObject m_shinyGoldMarkerPrefab = null;

    [SerializeField]
    private GameObject m_shinyXPMarkerPrefab = null;

    [SerializeField]
    private GameObject m_colorBonusXPMarkerPrefab = null;

    [SerializeField]
    private GameObject m_adventureMarkerPrefab = null;

    private FlockerInventoryUI m_inventoryUI;

    private GameObject m_fusionMarker;
    private GameObject m_newMarker;
    private GameObject m_teamMarker;

    private GameObject m_shinyGoldMarker;
    private GameObject m_shinyXPMarker;

    private GameObject m_colorBonusXPMarker = null;
    private GameObject m_adventureMarker = null;

    private FlockerSharedGameData m_flocker = null;

    private bool m_isPlayerFlocker;
    private bool m_isInTeam;
    private bool m_isLeader;

    public void SetData(FlockerSharedGameData flocker, FlockerInventoryUI teamui, bool isPlayerFlocker = true, bool internalSet = false)
    {
        // Cleared first so the tile shows as not loaded if UpdateData returns early for a null
        // flocker or null balancing data; only a full redraw sets it back to true.
        m_rootAnimator.SetBool("IsLoaded", false);

        m_flocker = flocker;
        m_inventoryUI = teamui;

        m_levelDisplay.SetData(m_flocker);

        m_isPlayerFlocker = isPlayerFlocker;

        UpdateData(internalSet);
    }

    /// <summary>
    /// Cached only for OnClicked; the proxy calls this right after SetData, so the flags describe
    /// the team as it was when the tile was last filled.
    /// </summary>
    public void SetLeaderSkillFlags(bool inTeam, bool isLeader)
    {
        m_isInTeam = inTeam;
        m_isLeader = isLeader;
    }

    public void UpdateData(bool internalSet)
    {
        if(m_flocker == null)
        {
            return;
        }

        if(m_flocker.BalancingData == null)
        {
            return;
        }

        m_colorBindingSwitcher.SwitchBinding(m_flocker.BalancingData.EvolutionState);

        // One star object is shown per rarity star, for example RarityStars 3 with five star
        // objects activates indices 0 to 2 and hides 3 and 4.
        for (int i = 0; i < m_rarityStars.Count; ++i)
        {
            m_rarityStars[i].SetActive(i < m_flocker.BalancingData.RarityStars);
        }

        m_flockerPortrait.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_flocker.BalancingData.AssetBaseId) as Sprite;

        // The marker checks run after the portrait is set; the adventure check runs last, so
        // UpdateColorBonus called after SetData already knows whether an adventure marker exists.
        CheckIsNew(internalSet);
        CheckIsFusion(internalSet);
        CheckIsTeam(internalSet);
        CheckIsShiny(internalSet);

        m_rootAnimator.SetBool("IsLoaded", true);

        SetDragged(false);
        SetSelected(false);

        SetAdventureStatus();
    }

    public FlockerSharedGameData GetFlocker()
    {
        return m_flocker;
    }

    public void OnClicked()
    {
        // While a fusion is in progress a click only aborts the fusion and does not open the
        // details screen.
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>().FusionProcessRunning)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>().m_FusionUI.AbortFusionExternal();
            return;
        }

        if(m_flocker == null)
        {
            return;
        }

        // The new state is held in two places, the in-memory flag and a persistent key, and both
        // are cleared so the new marker does not return on reload.
        m_flocker.Data.IsNew = false;

        if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + m_flocker.Data.UniqueId))
        {
            DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + m_flocker.Data.UniqueId);
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
        }

        CheckIsNew(false);

        //We need to find the handler and notify it
        TeamManagerScrollRectHandler teamHandler = transform.parent.parent.gameObject.GetComponent<TeamManagerScrollRectHandler>();
        
        if (teamHandler != null)
        {
            teamHandler.HandleDragUpOrDownReleased();
        }

        // Interaction bools are reset so the tile does not stay highlighted or pressed while the
        // details screen covers it.
        m_animator.SetBool("Highlight", false);
        m_animator.SetBool("Press", false);
        m_animator.SetBool("Active", false);

        var ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        var uiChild = ui.GetUiChildForState("FlockerDetails");

        var flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        ui.AddUiState("FlockerDetails", string.Empty, MenuAnimationTransition.None);
        flockerDetails.SetData(m_flocker);

        flockerDetails.SetSubstate("Management");

        // Leader skill state is set only for team members, with m_isLeader marking the first slot
        // of the team.
        if (m_isInTeam)
        {
            flockerDetails.SetLeaderSkillStateActive(m_isLeader);
        }

        if (!m_isPlayerFlocker)
        {
            flockerDetails.SetSellable(false);
        }
        SetPressed(false);
    }

    /// <summary>
    /// The marker is shown only when the flocker is flagged new and its persistent NewFlocker key
    /// still exists; otherwise an existing marker gets the Hide trigger and is left active.
    /// </summary>
    public void CheckIsNew(bool internalSet)
    {
        if (m_inventoryUI != null && m_flocker.Data.IsNew == true && DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + m_flocker.Data.UniqueId))
        {
            if (m_newMarker == null)
            {
                m_newMarker = GenerateMarker(m_inventoryUI.m_NewMarker, m_markerRoot);
            }

            m_newMarker.SetActive(true);
            m_newMarker.GetComponent<Animator>().SetTrigger("Show");
        }

        else if(m_newMarker != null)
        {
            m_newMarker.GetComponent<Animator>().SetTrigger("Hide");
        }
    }

    private void CheckIsShiny(bool internalSet)
    {
        // Both shiny markers are turned off first, and gold is tested before XP, so at most one
        // shiny marker is visible, with gold taking precedence.
        if (m_shinyXPMarker != null)
        {
            m_shinyXPMarker.SetActive(false);
        }

        if (m_shinyGoldMarker != null)
        {
            m_shinyGoldMarker.SetActive(false);
        }

        if (m_shinyGoldMarkerPrefab != null && m_flocker.IsShiny(ShinyType.Gold))
        {
            if (m_shinyGoldMarker == null)
            {
                m_shinyGoldMarker = GenerateMarker(m_shinyGoldMarkerPrefab, m_shinyRoot);
            }

            m_shinyGoldMarker.SetActive(true);
            m_shinyGoldMarker.GetComponent<Animator>().SetTrigger("Show");
        }

        else if(m_shinyXPMarkerPrefab != null && m_flocker.IsShiny(ShinyType.Xp))
        {
            if (m_shinyXPMarker == null)
            {
                m_shinyXPMarker = GenerateMarker(m_shinyXPMarkerPrefab, m_shinyRoot);
            }

            m_shinyXPMarker.SetActive(true);
            m_shinyXPMarker.GetComponent<Animator>().SetTrigger("Show");
        }
    }

    /// <summary>
    /// Shows the color bonus marker only when the flocker's bird type equals the given color and no
    /// adventure marker exists; the bird type is also fired as a trigger so the marker takes that
    /// color. Any other case hides an existing marker.
    /// </summary>
    public void UpdateColorBonus(String color)
    {
        if (m_flocker.BalancingData.BirdType == color && m_adventureMarker == null)
        {
            if (m_colorBonusXPMarker == null)
            {
                m_colorBonusXPMarker = Instantiate(m_colorBonusXPMarkerPrefab);
                m_colorBonusXPMarker.transform.SetParent(m_markerRoot, false);
            }
            
            m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger("Show");
            m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger(m_flocker.BalancingData.BirdType);
        }

        else if (m_colorBonusXPMarker != null)
        {
            m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger("SetHidden");
        }
    }

    private void CheckIsTeam(bool internalSet)
    {
        // A flocker that is the fusion target gets no team marker, even when it is in the selected
        // team.
        if (m_inventoryUI != null && DIContainer.Player.SelectedFlockerList.Contains(m_flocker.Data.UniqueId) && !m_inventoryUI.m_TeamManager.m_FusionUI.IsFlockerTheFusionTarget(this.m_flocker))
        {
            if (m_teamMarker == null)
            {
                m_teamMarker = GenerateMarker(m_inventoryUI.m_TeamMarker, m_markerRoot);
            }

            m_teamMarker.SetActive(true);
            // With internalSet the marker jumps straight to its visible state instead of playing
            // the show animation, as when a pooled tile is refilled.
            m_teamMarker.GetComponent<Animator>().SetTrigger(internalSet ? "SetVisible" : "Show");
            // The team leader is whichever id sits at index 0 of the selected flocker list.
            m_teamMarker.GetComponent<Animator>().SetBool("TeamLeader", m_flocker.Data.UniqueId == DIContainer.Player.SelectedFlockerList[0]);
        }

        else if(m_teamMarker != null)
        {
            // A pending Show trigger is cleared first so it cannot fire after the hide and bring
            // the marker back.
            m_teamMarker.GetComponent<Animator>().ResetTrigger("Show");
            m_teamMarker.GetComponent<Animator>().SetTrigger(internalSet ? "SetHidden" : "Hide");
        }
    }

    public override void SetDragged(bool dragged)
    {
        if (m_animator != null)
        {
            m_animator.SetBool("IsDragged", dragged);
        }
    }

    private void CheckIsFusion(bool internalSet)
    {
        if (m_inventoryUI != null && m_inventoryUI.m_TeamManager.m_FusionUI.IsFlockerTheFusionTarget(this.m_flocker))
        {
            if(m_fusionMarker == null)
            {
                m_fusionMarker = GenerateMarker(m_inventoryUI.m_FusionMarker, m_markerRoot);
            }

            m_fusionMarker.SetActive(true);
        }

        else if(m_fusionMarker != null)
        {
            m_fusionMarker.SetActive(false);
        }
    }

    /// <summary>
    /// Falls back to the marker root when no root is given; if that is also missing the marker
    /// stays unparented. Parenting with worldPositionStays false keeps the prefab's local layout.
    /// </summary>
    private GameObject GenerateMarker(GameObject prefab, Transform root)
    {
        Transform rootToUse = root;

        if (rootToUse == null)
        {
            rootToUse = m_markerRoot;
        }

        GameObject markerObject = Instantiate(prefab);
        RectTransform t = markerObject.GetComponent<RectTransform>();
        
        if (rootToUse != null)
        {
            t.SetParent(rootToUse.GetComponent<RectTransform>(), false);
        }

        return markerObject;
    }

    internal void SetSelected(bool flag)
    {
        if (m_animator != null)
        {
            m_animator.SetBool("Selected", flag);
        }
    }

    public bool IsSelected()
    {
        // Unity's null check on the animator; without one the tile reports not selected.
        if (m_animator == false)
        {
            return false;
        }

        return m_animator.GetBool("Selected");
    }

    /// <summary>
    /// The power is doubled when the color bonus matches the bird type, for example 150 becomes
    /// 300; any other color, including an empty one, leaves it unchanged.
    /// </summary>
    public float GetAdjustedFlockerPower(String colorBonus)
    {
        float flockerPower = m_flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);

        if (colorBonus == m_flocker.BalancingData.BirdType)
        {
            flockerPower *= 2f;
        }

        return flockerPower;
    }

    private void SetAdventureStatus()
    {
        bool adventureStatus = false;
        bool rareAdventure = false;

        // Every adventure is scanned; if the flocker appears in several, the rare flag comes from
        // the last one that contains it.
        for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
        {
            if (DIContainer.Player.Adventures[i].Data.Flockers.Contains(m_flocker.Data.UniqueId) == false)
            {
                continue;
            }

            adventureStatus = true;
            // A rare adventure is one whose name id starts with adventure_double.
            rareAdventure = DIContainer.Player.Adventures[i].Data.NameId.StartsWith("adventure_double") ? true : false;
        }

        // With no adventure the marker is destroyed rather than hidden, so the next adventure
        // creates a new one.
        if (adventureStatus == false)
        {
            if (m_adventureMarker != null)
            {
                Destroy(m_adventureMarker);
                m_adventureMarker = null;
            }

            return;
        }

        if (m_adventureMarker == null)
        {
            m_adventureMarker = Instantiate(m_adventureMarkerPrefab);
            m_adventureMarker.transform.SetParent(m_markerRoot, false);
        }

        Animator vfxAnimator = m_adventureMarker.GetComponent<Animator>();

        // A marker prefab without an animator is still shown, just without the rare state.
        if (vfxAnimator == null)
        {
            return;
        }

        vfxAnimator.SetBool("IsRare", rareAdventure);
    }
}
