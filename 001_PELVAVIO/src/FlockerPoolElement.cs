/*
 * Drives one flocker tile in a scrolling team list. It shows the level or a crystal label, a
 * prestige suffix, rarity stars and a 'New!' marker, and opens the flocker details screen when
 * tapped. SetModel stores the flocker data and flags, fills the labels and animator states, and
 * ends with UpdateNewMarker; UpdateFlocker replays it with the stored values. The 'New!' marker
 * depends on a persistent key made of "NewFlocker" plus the flocker's unique id, which the click
 * handlers delete and save before refreshing the marker. SetContent loads the sprite separately
 * and does nothing until SetModel has marked the tile valid.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlockerPoolElement : SeperatedAxisScrollRectContent
{
    /// <summary>
    /// True only when the last SetModel received non-null data; SetContent and AddUIState branch on
    /// it.
    /// </summary>
    private bool                                        m_isValid;
    private bool                                        m_isSelected;
    private PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData     m_model;

    [SerializeField]
    private Image                                       m_image;

    [SerializeField]
    private List<GameObject>                            m_RarityStars = new List<GameObject>();

    [SerializeField]
    private TextMeshProUGUI                     m_LevelText;

    [SerializeField]
    private TextMeshProUGUI                     m_PrestigeLevelText;

    [SerializeField]
    private TextMeshProUGUI                     m_LevelLabel;

    [SerializeField]
    private TextMeshProUGUI                     m_MaxLabel;

    [SerializeField]
    private Transform                                   m_attentionMarkerRoot;

    /// <summary>
    /// When false, the details screen opened by OnClicked is told the flocker cannot be sold.
    /// </summary>
    private bool                                        m_isPlayerBird;

    /// <summary>
    /// Kept so UpdateFlocker can replay it; it drives the TeamLeader animator bool.
    /// </summary>
    private bool                                        m_isLeader;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Copies only the other element's data. The flags come from the arguments, and isPlayerBird
    /// falls back to its default of true.
    /// </summary>
    public FlockerPoolElement SetModel(FlockerPoolElement element, bool birdSelected, bool isLeader = false)
    {
        return SetModel(element.GetModel(), birdSelected, isLeader);
    }

    /// <summary>
    /// Keeps the marker only when m_model is found by reference in the player's flocker inventory
    /// and its persistent key exists. In every other case, including a null model or one missing
    /// from the inventory, control reaches the loop at the end that destroys all children of the
    /// marker root.
    /// </summary>
    public void UpdateNewMarker()
    {
        foreach (PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData e in DIContainer.Player.Inventory.Items[PELVAVIO.Shared.vLatest.Generic.InventoryItemType.Flocker])
        {
            // Check if it is the right element
            if (e != m_model)
            {
                continue;
            }

            // Check if NewFlocker key is set
            if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + e.Data.UniqueId))
            {
                // Checking the children by name stops repeated refreshes from stacking several
                // markers.
                foreach (Transform child in m_attentionMarkerRoot)
                {
                    // If this element is already marked, we don't want to spawn a new attention marker
                    if (child.name.Contains("AttentionMarker_Small_New"))
                    {
                        return;
                    }
                }

                // Instantiate 'New!' attention marker
                GameObject marker = DIContainer.GetAssetProvider("AssetProviderMap").GetObject("AttentionMarker_Small_New") as GameObject;

                // If the asset is missing, the tile is left without a marker and no error is
                // raised.
                if (marker == null)
                {
                    return;
                }

                // The provider returns a template, so a copy is made and reset to the root's local
                // origin with unit scale.
                marker = Instantiate(marker);
                marker.transform.SetParent(m_attentionMarkerRoot);
                marker.transform.localPosition = Vector3.zero;
                marker.transform.localRotation = Quaternion.identity;
                marker.transform.localScale = Vector3.one;

                TextMeshProUGUI[] texts = marker.GetComponentsInChildren<TextMeshProUGUI>();

                // Note: This is a workaround to fix a specific bug where after using TNT UI Translations Manager,
                // some translated texts wouldn't display until the element with the label has been toggled before.
                foreach (TextMeshProUGUI text in texts)
                {
                    text.enabled = false;
                    text.enabled = true;
                }

                return;
            }
            // The model was found but has no key, so the loop ends and the markers below are
            // cleared.
            break;
        }

        // Children are gathered into a list first; every child of the root is destroyed, not only
        // markers.
        List<GameObject> objs = new List<GameObject>();

        foreach (Transform child in m_attentionMarkerRoot)
        {
            objs.Add(child.gameObject);
        }

        for (int i = objs.Count - 1; i >= 0; i--)
        {
            Destroy(objs[i]);
        }
    }

    public FlockerPoolElement SetModel(PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData flockerData, bool birdSelected, bool isLeader = false, bool isPlayerBird = true)
    {
        m_model = flockerData;
        m_isSelected = birdSelected;
        m_isPlayerBird = isPlayerBird;
        m_isLeader = isLeader;

        // Only null data makes the tile invalid; the 'Loading' flag above is set regardless
        // whenever no sprite is assigned yet.
        m_isValid = (m_model != null);

        if (GetImage() == null || GetImage().sprite == null)
        {
            if (m_animator != null)
            {
                m_animator.SetBool("Loading", true);
            }
        }

        if (m_isValid)
        {
            // Coroutines cannot start on an inactive object, so the TeamMember and TeamLeader
            // bools are skipped while it is hidden.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(DelayedSetTick("TeamMember", birdSelected));
                StartCoroutine(DelayedSetTick("TeamLeader", isLeader));
               
            }

            if (m_model != null)
            {
                // Crystal flockers show a localized 'Crystal' text instead of a level, with no
                // stars, no prestige and no max-level state.
                if (m_model.IsCrystal(DIContainerLogic.RequirementService))
                {
                    m_LevelText.text = DIContainer.GetLocaService().Tr("characterattribute_crystal_label", "Crystal");
                    m_LevelLabel.gameObject.SetActive(false);
                    m_animator.SetBool("MaxLevel", false);
                    m_PrestigeLevelText.gameObject.SetActive(false);

                    for (int i = 0; i < m_RarityStars.Count; i++)
                    {
                        m_RarityStars[i].SetActive(false);
                    }
                }
                else
                {
                    m_LevelLabel.gameObject.SetActive(true);

                    m_LevelText.text = m_model.Level.ToString();
                    m_animator.SetBool("MaxLevel", m_model.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider));

                    // Prestige shows as a suffix; for example, PrestigeLevel 2 gives "+2", and
                    // zero hides it.
                    if (m_model.PrestigeLevel > 0)
                    {
                        m_PrestigeLevelText.text = "+" + m_model.PrestigeLevel.ToString();
                        m_PrestigeLevelText.gameObject.SetActive(true);
                    }
                    else
                    {
                        m_PrestigeLevelText.gameObject.SetActive(false);
                    }

                    // Lights the first RarityStars entries; for example, 3 stars with 5 slots
                    // turns on indices 0 to 2, and a value above the slot count lights all of
                    // them.
                    for (int i = 0; i < m_RarityStars.Count; i++)
                    {
                        m_RarityStars[i].SetActive(i < m_model.BalancingData.RarityStars);
                    }

                }                

                // Each label is disabled and re-enabled, the same toggle used on the marker texts
                // so translated text displays.
                m_LevelText.enabled = false;
                m_LevelText.enabled = true;

                m_PrestigeLevelText.enabled = false;
                m_PrestigeLevelText.enabled = true;

                m_LevelLabel.enabled = false;
                m_LevelLabel.enabled = true;

                m_MaxLabel.enabled = false;
                m_MaxLabel.enabled = true;

                
            }
        }

        // This also runs for a null model, which clears any marker.
        UpdateNewMarker();

        return this;
    }

    public void UpdateFlocker()
    {
        // The model, the selection, the leader flag and isPlayerBird are reapplied as last set.
        SetModel(m_model, m_isSelected, m_isLeader, m_isPlayerBird);
    }

    public void OnClicked()
    {
        if (m_model == null)
        {
            return;
        }

        // Clearing IsNew and the persistent key together means the following UpdateNewMarker
        // removes the marker.
        m_model.Data.IsNew = false;

        // Fix for a bug where a flocker would sometimes still have the 'New' marker active after user has seen them or levelled them up once
        if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + m_model.Data.UniqueId))
        {
            DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + m_model.Data.UniqueId);
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
        }

        UpdateNewMarker();


        // Looks for the scroll handler two levels up; if it is absent, the drag-release call is
        // skipped.
        TeamManagerScrollRectHandler scrollHandler = transform.parent.parent.gameObject.GetComponent<TeamManagerScrollRectHandler>();
        if (scrollHandler != null)
        {
            scrollHandler.HandleDragUpOrDownReleased();
        }

        // Resets the tile's press visuals before the details screen opens.
        m_animator.SetBool("Highlight", false);
        m_animator.SetBool("Press", false);
        m_animator.SetBool("Active", false);


        Chimera.UI.UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        Chimera.UI.UIChild flockerDetails = root.GetUiChildForState("FlockerDetails");
        FlockerDetailsUI flockerDetailsUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();

        root.AddUiState("FlockerDetails", string.Empty, Chimera.UI.MenuAnimationTransition.None);

        flockerDetailsUI.SetData(m_model);
        flockerDetailsUI.SetSubstate("Management");

        // Birds flagged as not belonging to the player cannot be sold from the details screen.
        if (!m_isPlayerBird)
        {
            flockerDetailsUI.SetSellable(false);
        }

        SetPressed(false);
    }

    /// <summary>
    /// Follows the same flow as OnClicked but also applies the given details state. It skips the
    /// scroll handler, the animator reset and the sellable check.
    /// </summary>
    public void OnClickedState(string state)
    {
        if (m_model == null)
        {
            return;
        }

        m_model.Data.IsNew = false;

        // Fix for a bug where a flocker would sometimes still have the 'New' marker active after user has seen them or levelled them up once
        if (DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + m_model.Data.UniqueId))
        {
            DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + m_model.Data.UniqueId);
            DIContainer.PersistantKeyValueStorage.Save((b) => { });
        }

        UpdateNewMarker();


        Chimera.UI.UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
        Chimera.UI.UIChild flockerDetails = root.GetUiChildForState("FlockerDetails");
        FlockerDetailsUI flockerDetailsUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();

        root.AddUiState("FlockerDetails", string.Empty, Chimera.UI.MenuAnimationTransition.None);

        flockerDetailsUI.SetData(m_model);
        flockerDetailsUI.SetState(state);
        flockerDetailsUI.SetSubstate("Management");

        SetPressed(false);
    }


    private IEnumerator DelayedSetTick(string name, bool tick)
    {
        // Waiting for the end of the frame delays the animator write until after this frame's
        // rendering.
        yield return new WaitForEndOfFrame();
        m_animator.SetBool(name, tick);
    }

    public Image GetImage()
    {
        return m_image;
    }

    public PELVAVIO.Shared.vLatest.SharedGameData.FlockerSharedGameData GetModel()
    {
        return m_model;
    }

    public void SetContent()
    {
        if (m_isValid)
        {
            // The sprite is looked up by the balancing asset base id; a result that is not a
            // Sprite becomes null through the cast.
            m_image.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_model.BalancingData.AssetBaseId) as Sprite;
        }
    }

    /// <summary>
    /// A valid tile opens the requested state and shows this flocker in the details view. An
    /// invalid tile hands the state to a UIRootInvoker added to this object, one more component on
    /// each call.
    /// </summary>
    public void AddUIState(string state)
    {
        if (m_isValid)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().AddUiState(state, string.Empty, Chimera.UI.MenuAnimationTransition.None);

            FlockerDetailsUI flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetComponentInChildren<FlockerDetailsUI>();
            flockerDetails.SetData(m_model);
            flockerDetails.SetSubstate("Management");

            UpdateNewMarker();
        }
        else
        {
            Chimera.UI.UIRootInvoker invoker = gameObject.AddComponent<Chimera.UI.UIRootInvoker>();
            invoker.AddUiState(state);
        }
    }
}
