/*
 * Runs the flocker management screen, which has three tabs (team, fusion and evolution) over one
 * scrollable pool of flocker elements built from the player's inventory. SetModel is the entry
 * point: it sorts the flockers, builds or refreshes the pool, renders the team and opens the team
 * tab. After that, SetSubstate routes tab changes and cleans up the tab being left. Fusion and
 * evolution selections live in fields shared by the drag handlers, the animators and the
 * coroutines. Each server step (fuse, evolve, start or abort an evolution quest) waits on the
 * shared DIContainerWeb.IsRequestRunningOnServer gate, polls for its callback and applies the
 * result to the player when no server error comes back. A fusion runs as one chain guarded by
 * FusionProcessRunning: RenderFusionSourceBird, EvaluateFusionOnServer, UpdateXPProgress, then
 * DeactivateSourceBirdAfterRunAway, with StartRefreshUiTransition re-syncing pool and team with
 * the inventory afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class TeamManagerUIScene : BaseUIScene
{
	/// <summary>
	/// The three tab names serve as the substate ids passed to SetSubstate and also as the trigger
	/// and bool names set on the scene animator, so they must match the animator's parameters
	/// exactly.
	/// </summary>
	private const string TeamTabState = "Team";
	private const string FusionTabState = "Fusion";
	private const string EvolutionTabState = "Evolution";
	private const string LevelProgressLocaHeader = "teammanager_levelprogress_label";
	private const string PrestigeLevelProgressLocaHeader = "teammanager_prestigelevelprogress_label";
	private const string TeamManagementUIContentSuffix = "_UI";
	/// <summary>
	/// SetupMenuElements yields a frame whenever the pool index is a multiple of this value, so
	/// about five elements are instantiated per frame.
	/// </summary>
	private const int FlockerPoolTexturePerFrameCount = 5;
	private const string FusionProcess = "FusionProcess";
	private const string IsChanged = "IsChanged";
	/// <summary>
	/// Index of the animator layer that ShowHealthChangeQueued watches; IdleProperty and
	/// ActionProperty are the state name and trigger used on that layer.
	/// </summary>
	private const int LayerProperty = 0;
	private const string IdleProperty = "Idle";
	private const string ActionProperty = "Update";
	private const string AnalyticExceptionError = "Exception while trying to log analytics";
	/// <summary>
	/// Seconds StartEvolutionQuestOnServer waits after a started quest before it closes this screen
	/// and starts the quest spawn sequence.
	/// </summary>
	private const float EvolveDelayAfterStartTime = 0.5f;
	private const string UIElementCurrencyPath = "CurrenciesDisplay";
	private const string UIElementCurrencyHardPath = "CurrenciesDisplay.item_currency_hard";
	private const string UIElementCurrencySoftPath = "CurrenciesDisplay.item_currency_soft";
	/// <summary>
	/// Appended to a crystal requirement's NameId to find that crystal's flocker balancing entry
	/// for its localized name.
	/// </summary>
	private const string FlockerDefaultLevelSuffix = "_e0";

    /// <summary>
    /// Holds the name of the open tab, or empty when none is open. SetSubstate compares against it
    /// to skip repeated switches and to pick which tab to clean up. RemoveUiStateCoroutine resets
    /// it to empty, so the next opening always runs a full switch.
    /// </summary>
    private string m_subState = String.Empty;
	TeamManagerState m_state;
	/// <summary>
	/// m_flockers is the sorted pool model; the pool element children of the scroll content mirror
	/// it by index.
	/// </summary>
	[Header("Team Manager General Setup")]
	List<FlockerSharedGameData> m_flockers = new List<FlockerSharedGameData>();
	/// <summary>
	/// Unique ids of the team members in slot order; index 0 is treated as the team leader
	/// throughout (leader skill text, pool element leader flag).
	/// </summary>
	List<int> m_selectedFlockerIndizies = new List<int>();
	List<FlockerSharedGameData> m_selectedFlockerList = new List<FlockerSharedGameData>();
	[SerializeField]
	List<TeamSlot> m_TeamSlots = new List<TeamSlot>();
	/// <summary>
	/// Unique id of the current fusion target, or -1 when none is set. StartRefreshUiTransition
	/// uses it to restore the FusionTarget highlight on the rebuilt pool.
	/// </summary>
	int m_selectedFlockerUUID = -1;
	private Camera m_uiCam;
	[SerializeField] private TeamManagerScrollRectHandler m_scrollRectHandler;
	[SerializeField] private FlockerPoolElement m_flockerPoolElementPrefab;
	[SerializeField] private ScrollRect m_scrollRect;


	bool m_isValid;

	bool m_flockerListSetOnce;
	private bool m_returnToBattlePrep = false;

	//Team Management
	[Header("Team Management")]
	[SerializeField] private Animator m_teamTabAnimator;
	[SerializeField] private TextMeshProUGUI m_teamHealthText;
	[SerializeField] private TextMeshProUGUI m_teamHealthDeltaPositiveText;
	[SerializeField] private TextMeshProUGUI m_teamHealthDeltaNegativeText;
	[SerializeField] private TextMeshProUGUI m_leaderSkillText;
	[SerializeField] private TextMeshProUGUI m_inventorySlotValue;
	[SerializeField] private Animator m_teamHealthAnimator;
	[SerializeField] private Animator m_teamNotFullText;
	[SerializeField] private Animator m_teamNotFullArrow;
	/// <summary>
	/// CreateTeam moves the current sum into m_lastHealthSum before computing a new one, so the
	/// pair always describes the last change of team power.
	/// </summary>
	int m_currentHealthSum;
	int m_lastHealthSum;
	/// <summary>
	/// Set by StartAddUiStateTransition and cleared by the next CreateTeam, so the first team
	/// render after opening the screen plays no health-change animation.
	/// </summary>
	private bool m_firstHealthSet = false;
	//Fusion
	[Header("Fusion")]
	[SerializeField] AnimatedButton m_fusionTabButton;
	[SerializeField] Animator m_fusionTabAnimator;
	[SerializeField] private Animator m_fusionEffectAnimator;
	[SerializeField] TextMeshProUGUI m_fusionLevelProgressHeader;
	[SerializeField] TextMeshProUGUI m_fusionTargetName;
	[SerializeField] TextMeshProUGUI m_fusionHealthBase;
	[SerializeField] TextMeshProUGUI m_fusionHealthChange;
	[SerializeField] TextMeshProUGUI m_fusionAttackBase;
	[SerializeField] TextMeshProUGUI m_fusionAttackChange;
	[SerializeField] private Animator m_levelUpAnimator;
	[SerializeField] private RectTransform m_fusionTargetSlot;
	[SerializeField] private RectTransform m_fusionSourceSlot;
	[SerializeField] private TextMeshProUGUI m_fusionExpTextCurrent;
	[SerializeField] private TextMeshProUGUI m_fusionExpTextDelta;
	[SerializeField] private TextMeshProUGUI m_fusionCostText;
	[SerializeField] private Image m_fusionExpBarCurrent;
	[SerializeField] private Image m_fusionExpBarDelta;
	[SerializeField] private TextMeshProUGUI m_fusionTargetLevelLabel;
	[SerializeField] private List<GameObject> m_fusionTargetQuality;
	[SerializeField] private Animator m_fusionRootAnimator;
	[SerializeField] private Animator m_fusionTargetAnimator;
	[SerializeField] private Animator m_fusionSourceAnimator;
	[SerializeField] private List<Animator> m_fusionStatAnimator;
	[SerializeField] TextMeshProUGUI m_fusionTargetInfoText;
	[SerializeField] TextMeshProUGUI m_fusionSourceInfoText;
	[SerializeField] TextMeshProUGUI m_fusionTargetFlockerNameText;

	/// <summary>
	/// The pool element that shows the FusionTarget highlight; it is kept so the highlight can be
	/// switched off when the target changes or the tab is left.
	/// </summary>
	private FlockerPoolElement m_selectedFusionTargetFlockerPoolElement;
	private FlockerSharedGameData m_selectedFusionTargetFlocker = null;
	private FlockerSharedGameData m_selectedFusionSourceFlocker = null;


	/// <summary>
	/// Timings of the fusion sequence in seconds. With the defaults the effect starts after 0.5 s,
	/// the target reacts after 1.0 s and the sequence waits a further 0.5 s (1.5 − 1.0) after the
	/// XP animation before the source runs away.
	/// </summary>
	[SerializeField] private float m_animateFusionEffectDelay = 0.5f;
	[SerializeField] private float m_animateFusionTargetDelay = 1.0f;
	[SerializeField] private float m_fusionExecutionTime = 1.5f;
	[SerializeField] private float m_runOutTime = 0.5f;
	[SerializeField] private Animator m_sourceBirdLeaveAnimator;
	[SerializeField] private RawImage m_fusionTargetImage;
	[SerializeField] private RawImage m_fusionSourceImage;
	[SerializeField] private GameObject m_fusionFlockerStatRoot;
	[SerializeField] private GameObject m_fusionFlockerProgressRoot;
	[SerializeField] private TextMeshProUGUI m_fusionSourceRequirementLabel;
	[SerializeField] private Color m_fusionRarityRequirementColor;
	[SerializeField] private Color m_fusionNameRequirementColor;
	[SerializeField] private List<BirdTypeColorMapping> m_birdTypeColorMapping;

	private TeamSlot m_fusionTargetTeamSlot;
	private TeamSlot m_fusionSourceTeamSlot;

	[Header("Evolution")]
	//Evolution
	[SerializeField] private Animator m_evolutionTabAnimator;
	[SerializeField] private Animator m_evolutionStateAnimator;
	[SerializeField] private RectTransform m_evolvableFlockerRectSlot;
	[SerializeField] private List<ResourceDisplay> m_evolutionMaterialsDisplays = new List<ResourceDisplay>();

	private TeamSlot m_evolvableFlockerTeamSlot;
	private FlockerSharedGameData m_selectedEvolvableFlocker;
	private List<FlockerSharedGameData> m_evolutionResultFlockers = new List<FlockerSharedGameData>();
	[SerializeField] private TextMeshProUGUI m_evolutionHealthText;
	[SerializeField] private TextMeshProUGUI m_evolutionHealthChangeText;
	[SerializeField] private TextMeshProUGUI m_evolutionDamageText;
	[SerializeField] private TextMeshProUGUI m_evolutionDamageChangeText;
	[SerializeField] private Image m_evolutionSkillSprite;
	[SerializeField] private TextMeshProUGUI m_evolutionSkillName;
	[SerializeField] private RawImage m_evolvableFlockerImage;
	[SerializeField] private GameObject m_evolvableFlockerImageReflection;
	[SerializeField] private RawImage m_evolutionResultFixedImage;
	[SerializeField] private List<RawImage> m_evolutionResultMutualImages = new List<RawImage>();
	[SerializeField] private List<ResourceDisplay> m_evolutionCostPrices = new List<ResourceDisplay>();
	[SerializeField] private ResourceDisplay m_skipEvolutionQuestPrice;

	/// <summary>
	/// True from the start of RenderFusionSourceBird until DeactivateSourceBird or
	/// RemoveFusionTargetAfterLevelUp clears it. While it is set, a new target cannot be chosen, a
	/// second fusion cannot start and CloseWindow does nothing.
	/// </summary>
	public bool FusionProcessRunning { get; set; }

	/// <summary>
	/// Fraction of the pool, not a percent, that counts as top flockers for the fusion warning;
	/// SetModel fills it.
	/// </summary>
	private float m_topflockerPercentage;
	public float TopFlockerPercentage
	{
		get { return m_topflockerPercentage; }
	}


	/// <summary>
	/// Registers the scene in MonoBehaviourRegistry so other code can find it by type, resolves the
	/// UI camera and the three TeamSlot components, and restores the evolving flocker when an
	/// evolution quest is already running.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		this.FusionProcessRunning = false;

		// The first object tagged UICamera supplies the camera that IsCursorOverRectTransform uses
		// for world-to-screen conversion; if none is found, that method has no camera to work
		// with.
		var uiCamObj = GameObject.FindGameObjectsWithTag("UICamera");
		if (uiCamObj == null || uiCamObj.Length == 0)
		{
			Debug.LogError("could not get UI cam");
		}
		else
		{
			m_uiCam = uiCamObj[0].GetComponent<Camera>();
		}
		if (this.m_fusionTargetInfoText != null)
		{
			this.m_fusionTargetInfoText.text = DIContainer.GetLocaService().Tr("teammanager_fusiontarget_label");
		}
		if (this.m_fusionSourceInfoText != null)
		{
			this.m_fusionSourceInfoText.text = DIContainer.GetLocaService().Tr("teammanager_fusionsource_label");
		}

		// These TeamSlot components are read once here; the cleanup and set methods below call
		// them without a null check, so the slot objects must carry the component.
		m_evolvableFlockerTeamSlot = m_evolvableFlockerRectSlot.GetComponent<TeamSlot>();
		m_fusionTargetTeamSlot = m_fusionTargetSlot.GetComponent<TeamSlot>();
		m_fusionSourceTeamSlot = m_fusionSourceSlot.GetComponent<TeamSlot>();

		//Restore State
		if (DIContainer.Player.IsEvolutionInProgress())
		{
			// Only the selection is restored here; SwitchToTraining later renders it and puts the
			// animator into the in-progress state.
			m_selectedEvolvableFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.Data.CurrentEvolutionProgressFlockerId);
		}
	}

	/// <summary>
	/// Unity-Event, is called when the attached object is destroyed
	/// </summary>
	public void OnDestroy()
	{
		// Removes the registry entry by type, matching the AddMonoBehaviour call in Awake.
		MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<TeamManagerUIScene>();
	}
	
	public TeamManagerState GetState()
	{
		return m_state;
	}

	public void HideFusionChanges()
	{
	}

	public void ShowFusionChanges()
	{
	}

	/// <summary>
	/// Accepts the flocker list and the selected unique ids, marks team membership, sorts,
	/// validates, reads the warning percentage, builds or refreshes the pool, then renders the team
	/// and opens the team tab. It returns this for chaining, also when invalid.
	/// </summary>
	public TeamManagerUIScene SetModel(List<FlockerSharedGameData> birds, List<int> selectedBirdIndizies)
	{
		// IsInTeam is recomputed for every flocker only when a selection is given; for example,
		// ids [12, 40] mark exactly the flockers with those unique ids.
		if (selectedBirdIndizies != null)
		{
			for (int i = 0; i < birds.Count; i++)
			{
				FlockerSharedGameData flockerSharedGameData = birds[i];
				flockerSharedGameData.IsInTeam = selectedBirdIndizies.Contains(flockerSharedGameData.Data.UniqueId);
			}
		}

		m_flockers = birds;
		// Sorted with the same comparer as in StartRefreshUiTransition, so pool order stays stable
		// between a full build and a refresh.
		m_flockers.Sort((birdX, birdY) => FlockerSharedGameData.CompareByNumberDescending(birdX, birdY, DIContainerLogic.RequirementService, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider));
		m_selectedFlockerIndizies = selectedBirdIndizies;

		// m_UiRoot is tested through Unity's object truthiness, so a destroyed root also counts as
		// missing.
		m_isValid = m_flockers != null && m_selectedFlockerIndizies != null && m_UiRoot;

		if (!m_isValid)
		{
			if (m_flockers == null)
			{
				Debug.LogError("birds are null");

			}
			if (m_selectedFlockerIndizies == null)
			{
				Debug.LogError("no birds selected");
			}
			if (!m_UiRoot)
			{
				Debug.LogError("uiRoot is null");
			}
			return this;
		}

		// Check Top flocker warning percentage in server, default to 10%
		if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("top_flocker_warning_percentage", out m_topflockerPercentage))
		{
			// Falls back to 0.1 (10 %) when the global gameplay values have no
			// top_flocker_warning_percentage entry.
			m_topflockerPercentage = 0.1f;
		}
		else
		{
			// The configured value is a percent and is stored as a fraction, so 10 becomes 0.1.
			m_topflockerPercentage = m_topflockerPercentage / 100;
		}

		// Once the pool has been built, existing elements are refreshed in place; otherwise every
		// child of the scroll content is destroyed and the pool is rebuilt over several frames by
		// SetupMenuElements.
		if (m_flockerListSetOnce)
		{
			StartRefreshUiTransition();
		}
		else
		{
			foreach (Transform tr in m_scrollRect.content)
			{
				GameObject.Destroy(tr.gameObject);
			}
			StartCoroutine(SetupMenuElements());
		}

		UpdateInventoryLimitText();

		RenderTeamSetup();
		SetSubstate(TeamTabState);
		return this;
	}

	private void UpdateInventoryLimitText()
	{
		// Shows flockers owned against the inventory limit, such as "42/50".
		m_inventorySlotValue.text = DIContainer.Player.Inventory.Items[InventoryItemType.Flocker].Count + "/" + DIContainer.Player.Inventory.GetCurrentInventoryLimit();
	}

	/// <summary>
	/// Ignores a switch to the open tab, cleans up the tab being left, sets the animator trigger
	/// and bools for the new tab, runs that tab's switch method and tells the UI child. The cleanup
	/// runs before m_subState changes, so it always sees the previous tab.
	/// </summary>
	public override void SetSubstate(string substate)
	{
		if (m_subState == substate)
		{
			return;
		}

		// Leaving the team tab pushes the team to the town, leaving fusion keeps the chosen target
		// and source for a later return, and leaving evolution stops its renders; an empty
		// m_subState matches no case.
		switch (m_subState)
		{
			case TeamTabState:
				MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().UpdateFlockerTeamInTown();
				break;
			case FusionTabState:
				QuickCleanupFusion();
				break;
			case EvolutionTabState:
				CleanUpEvolution();
				break;
		}

		if (anim == null)
		{
			anim = GetComponent<Animator>();
		}
		// The trigger plays the transition, and exactly one of the three bools is set true so the
		// animator knows the resting tab.
		anim.SetTrigger(substate);
		anim.SetBool(TeamTabState, substate == TeamTabState);
		anim.SetBool(FusionTabState, substate == FusionTabState);
		anim.SetBool(EvolutionTabState, substate == EvolutionTabState);

        m_fusionTabAnimator.SetBool("Active", substate == FusionTabState);
        m_evolutionTabAnimator.SetBool("Active", substate == EvolutionTabState);
        m_teamTabAnimator.SetBool("Active", substate == TeamTabState);
        m_subState = substate;
        if (substate == FusionTabState)
		{
			SwitchToFusion();
		}
		else if (substate == TeamTabState)
		{
			SwitchToTeamOverview();
		}
		else if (substate == EvolutionTabState)
		{
			SwitchToTraining();
		}
		// Update(0) makes each tab animator take the new Active bool this frame rather than on the
		// next animator tick.
		m_fusionTabAnimator.Update(0);
        m_teamTabAnimator.Update(0);
        m_evolutionTabAnimator.Update(0);

		if (m_uiChild != null)
		{
			m_uiChild.AdjustElementInfoToSubstate(substate);
		}
	}

	/// <summary>
	/// Enters fusion mode, re-selects the remembered target (if it still exists) so its slot,
	/// highlight and render come back, refreshes the fusion panel and reports the screen visit to
	/// ContentLoader.
	/// </summary>
	public void SwitchToFusion()
	{
		FusionProcessRunning = false;
		m_state = TeamManagerState.Fusion;
		m_scrollRectHandler.SetState(m_state);
		//re-get target bird by id because of participation deals
		if (m_selectedFusionTargetFlocker != null)
		{
			m_selectedFusionTargetFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, m_selectedFusionTargetFlocker.Data.UniqueId);
			if (m_selectedFusionTargetFlocker != null)
			{
				SetFusionTargetBird(m_selectedFusionTargetFlocker, GetFlockerPoolElementForUniqueID(m_selectedFusionTargetFlocker.Data.UniqueId));
			}
		}

		// When no target is remembered, UpdateFusion takes its empty branch and clears the fusion
		// panel.
		UpdateFusion();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen, "fusion"));

	}

	/// <summary>
	/// Removes the fusion visuals (highlight, renders, animator flags, slot contents) but keeps
	/// m_selectedFusionTargetFlocker and m_selectedFusionSourceFlocker, so SwitchToFusion can
	/// restore them.
	/// </summary>
	private void QuickCleanupFusion()
	{
		if(m_selectedFusionTargetFlockerPoolElement != null){
			m_selectedFusionTargetFlockerPoolElement.GetAnimator().SetBool("FusionTarget", false);
			m_selectedFusionTargetFlockerPoolElement = null;
		}
		m_selectedFlockerUUID = -1;
		m_uiChild.m_RenderTextureManager.StopRenderContent("FusionTarget");
		m_uiChild.m_RenderTextureManager.StopRenderContent("FusionSource");
		if(m_fusionRootAnimator != null)
		{
			// The TargetDeselected trigger is only needed when layer 1 is in the source-selection
			// state; in any other state the bools below are enough.
			if(m_fusionRootAnimator.GetCurrentAnimatorStateInfo(1).nameHash == Animator.StringToHash("States.SelectFusionSource"))
			{
				m_fusionRootAnimator.SetTrigger("TargetDeselected");
			}
			m_fusionRootAnimator.SetBool("FusionTargetSelected", false);
			m_fusionRootAnimator.SetBool("SourceSelected", false);
		}
		if(m_fusionTargetAnimator != null)
		{
			m_fusionTargetAnimator.SetBool("Filled", false);
			m_fusionTargetAnimator.SetBool("Highlight", false);
		}
		if(m_fusionSourceAnimator != null)
		{
			m_fusionSourceAnimator.SetBool("Highlight", false);
			m_fusionSourceAnimator.SetBool("Filled", false);
		}
		m_fusionTargetTeamSlot.SetEmpty();
		m_fusionSourceTeamSlot.SetEmpty();
	}

	/// <summary>
	/// Full reset: the visual cleanup plus dropping both selections, so a later SwitchToFusion
	/// starts empty.
	/// </summary>
	private void CleanUpFusion()
	{
		QuickCleanupFusion();
		m_selectedFusionSourceFlocker = null;
		m_selectedFusionTargetFlocker = null;
	}

	/// <summary>
	/// Enters team mode: refreshes the team slots and the not-full hint, re-enables hidden pool
	/// elements and reports the screen visit.
	/// </summary>
	public void SwitchToTeamOverview()
	{
		m_state = TeamManagerState.Team;
		m_scrollRectHandler.SetState(m_state);
		UpdateTeam();
		ReactivateAllPoolElements();
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen, "teammanager"));
	}

	/// <summary>
	/// Resets the FusionProcess flag on every stat animator and marks IsChanged: index 0 always,
	/// index 1 only when a health change is shown, index 2 only when an attack change is shown.
	/// IsChanged is only ever set true here.
	/// </summary>
	private void UpdateFusionStatAnimators()
	{
		for (var i = 0; i < m_fusionStatAnimator.Count; i++)
		{
			var anim = m_fusionStatAnimator[i];
			anim.SetBool(FusionProcess, false);
			switch (i)
			{
				case 0:
					anim.SetBool(IsChanged, true);
					break;
				case 1:
					if (!string.IsNullOrEmpty(m_fusionHealthChange.text))
					{
						anim.SetBool(IsChanged, true);
					}
					break;
				case 2:
					if (!string.IsNullOrEmpty(m_fusionAttackChange.text))
					{
						anim.SetBool(IsChanged, true);
					}
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Redraws the fusion panel from the current target and source. With no target it clears
	/// everything; with a target only it shows the target's progress; with both it previews how far
	/// the source's XP would move the bar, counting level-ups.
	/// </summary>
	public void UpdateFusion()
	{
		UpdateInventoryLimitText();

		// CleanUpFusion also clears the source, so a source never outlives its target here.
		if (m_selectedFusionTargetFlocker == null)
		{
			m_fusionLevelProgressHeader.text = DIContainer.GetLocaService().Tr(LevelProgressLocaHeader);
			m_fusionAttackBase.text = string.Empty;
			m_fusionHealthBase.text = string.Empty;
			CleanUpFusion();
		}
		else
		{
			// Shows one quality object per rarity star; with 3 stars and 5 objects, indices 0 to 2
			// are on and 3 and 4 are off.
			for (int i = 0; i < m_fusionTargetQuality.Count; i++)
			{
				m_fusionTargetQuality[i].SetActive(i < m_selectedFusionTargetFlocker.BalancingData.RarityStars);
			}

			SetFusionTargetName();
			SetFusionAttackBase();
			SetFusionHealth();

			// A prestigable target uses prestige levels, prestige experience and the
			// "ProgressionTypePrestige" + rarity stars progression, such as
			// "ProgressionTypePrestige4"; otherwise the flocker's own ProgressionType and normal
			// levels are used.
			bool isPrestigeFusion = m_selectedFusionTargetFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

			// Header and Requirement label
			m_fusionLevelProgressHeader.text = DIContainer.GetLocaService().Tr(isPrestigeFusion ? PrestigeLevelProgressLocaHeader : LevelProgressLocaHeader);
			m_fusionSourceRequirementLabel.text = isPrestigeFusion ? GetPrestigeFusionRequirementText(m_selectedFusionTargetFlocker.GetPrestigeFuseRequirements(DIContainerBalancing.GlobalGamePlayValuesProvider)) : DIContainer.GetLocaService().Tr("teammanager_helpmessage_fusionsource");

			// Progress data for the level being worked towards (current level + 1); its
			// PointsForLevel is the denominator of all percentages below and its FuseGoldCost is
			// the displayed price.
			LevelProgressionBalancingData myData = isPrestigeFusion
				? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + m_selectedFusionTargetFlocker.BalancingData.RarityStars, m_selectedFusionTargetFlocker.Data.PrestigeLevel + 1, DIContainer.Logger)
				: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, m_selectedFusionTargetFlocker.BalancingData.ProgressionType, m_selectedFusionTargetFlocker.Data.Level + 1, DIContainer.Logger);

			if (m_fusionCostText)
			{
				m_fusionCostText.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(myData.FuseGoldCost);
			}

			if (m_selectedFusionSourceFlocker == null)
			{
				SetXPProgress(myData, isPrestigeFusion);
			}
			else
			{
				// Source XP: the source's FuseValue (or PrestigeFuseValue) times the player's
				// modifier, which also takes shiny experience and a same-bird-type match into
				// account, rounded. For example, a modifier of 1.5 and a FuseValue of 120 give
				// 180.
				FlockerFuseValuesBalancingData fuseValues = m_selectedFusionSourceFlocker.GetFuseValues(DIContainerBalancing.FlockerFuseValuesBalancingDataProvider);

				var appliedPerkInfos = new List<AppliedPerkInfo>();
				var totalXpModifier = DIContainer.Player.GetFlockerXpModifier(DIContainerLogic.RequirementService, DIContainerBalancing.PerkBalancingDataProvider, ref appliedPerkInfos, DIContainerBalancing.GlobalGamePlayValuesProvider, m_selectedFusionSourceFlocker.Data.IsShinyExp, m_selectedFusionSourceFlocker.BalancingData.BirdType == m_selectedFusionTargetFlocker.BalancingData.BirdType);
				int fusionValue = (int)Math.Round(totalXpModifier * (isPrestigeFusion ? fuseValues.PrestigeFuseValue : fuseValues.FuseValue));

				int startXp = isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeLevel : m_selectedFusionTargetFlocker.Data.Level;
				int xpUps = 0;
				int max = isPrestigeFusion ? m_selectedFusionTargetFlocker.GetFlockerMaxPrestigeLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) : m_selectedFusionTargetFlocker.GetFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider);
				LevelProgressionBalancingData levelData = null;
				float currentPoints = isPrestigeFusion ? m_selectedFusionTargetFlocker.PrestigeExperience : m_selectedFusionTargetFlocker.Experience;

				// potentialPoints is the target's current points plus the source XP, and is spent
				// level by level below. currentPercentage is how full the bar already is: 50 of
				// 100 points gives 50.
				float potentialPoints = currentPoints + fusionValue;
				float potentialPercentage = 0.0f;

				float currentPercentage = currentPoints / myData.PointsForLevel * 100.0f;
				float remainingPercentage = currentPercentage;

				// startXp now names the level being worked towards, the same level myData was read
				// for.
				++startXp;

				levelData = isPrestigeFusion
					? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + m_selectedFusionTargetFlocker.BalancingData.RarityStars, startXp, DIContainer.Logger)
					: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, m_selectedFusionTargetFlocker.BalancingData.ProgressionType, startXp, DIContainer.Logger);

				while (levelData.PointsForLevel < potentialPoints)
				{
					// For a prestige fusion, a level the source may not pay for zeroes the
					// remaining points, so no further level is counted.
					if(isPrestigeFusion && !m_selectedFusionTargetFlocker.CanPrestigeFuse(startXp - 1, m_selectedFusionSourceFlocker, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerLogic.RequirementService))
					{
						potentialPoints = 0;
						continue;
					}
					xpUps += 1;
					potentialPoints -= levelData.PointsForLevel;
					//max xp gain for level up = full
					potentialPercentage += (((levelData.PointsForLevel / levelData.PointsForLevel) * 100) - remainingPercentage);
					remainingPercentage = 0;
					++startXp;
					// Past the maximum level no further progress data is read, and the remaining
					// points are zeroed so the loop stops.
					if (startXp <= max)
					{
						levelData = isPrestigeFusion
							? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + m_selectedFusionTargetFlocker.BalancingData.RarityStars, startXp, DIContainer.Logger)
							: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, m_selectedFusionTargetFlocker.BalancingData.ProgressionType, startXp, DIContainer.Logger);
					}
					else
					{
						potentialPoints = 0;
					}
				}
				potentialPercentage += ((potentialPoints / levelData.PointsForLevel) * 100) - remainingPercentage; // Add the percentage we fill the bar towards the next level

				// When the cap is passed, the preview becomes exactly the filled levels minus the
				// part already filled: with a maximum of 4 in the example above, 1 × 100 − 50 = 50
				// %.
				if (startXp > max)
				{
					potentialPercentage = xpUps*100 - currentPercentage;
				}

				// The fractional part of the current fill percentage is added back before
				// flooring, so the delta and current figures round consistently; 37.5 %
				// contributes 0.5.
				float currentRemainder = ((isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeExperience : m_selectedFusionTargetFlocker.Data.Experience) / myData.PointsForLevel * 100f) % 1;

				potentialPercentage = Mathf.Floor(potentialPercentage + currentRemainder);

				if (m_fusionExpTextCurrent)
				{
					m_fusionExpTextCurrent.text = ((int)(((isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeExperience : m_selectedFusionTargetFlocker.Data.Experience) / myData.PointsForLevel) * 100)).ToString("0.")+"%";
				}

				if (m_fusionExpTextDelta)
				{
					m_fusionExpTextDelta.text = "+" + potentialPercentage.ToString("0") + "%";
				}

				if (m_fusionExpBarCurrent)
				{
					m_fusionExpBarCurrent.fillAmount =
						Mathf.Min(1, (isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeExperience : m_selectedFusionTargetFlocker.Data.Experience) / myData.PointsForLevel);
				}
				if (m_fusionExpBarDelta)
				{
					// The delta bar shows current plus gain and is capped at one full bar, even
					// when several level-ups are previewed.
					m_fusionExpBarDelta.fillAmount = (Mathf.Min((potentialPercentage / 100.0f) + (currentPercentage / 100.0f), 1));
				}
				UpdateFusionStatAnimators();
			}
		}
	}

	/// <summary>
	/// Shows the target's progress without a source: the current percentage floored (37 of 120
	/// points gives 30 %), no delta text and an empty delta bar.
	/// </summary>
	private void SetXPProgress(LevelProgressionBalancingData progressData, bool isPrestigeFusion = false)
	{
		if (m_fusionExpTextCurrent)
		{
			m_fusionExpTextCurrent.text = (Mathf.FloorToInt((isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeExperience : m_selectedFusionTargetFlocker.Data.Experience) / (progressData.PointsForLevel) * 100.0f)).ToString("0.")+"%";
		}
		if (m_fusionExpTextDelta)
		{
			m_fusionExpTextDelta.text = string.Empty;
		}
		if (m_fusionExpBarCurrent)
		{
			m_fusionExpBarCurrent.fillAmount = (isPrestigeFusion ? m_selectedFusionTargetFlocker.Data.PrestigeExperience : m_selectedFusionTargetFlocker.Data.Experience) / (progressData.PointsForLevel);
		}
		if (m_fusionExpBarDelta)
		{
			m_fusionExpBarDelta.fillAmount = 0;
		}
	}

	private void SetFusionTargetName()
	{
		m_fusionTargetName.text = m_selectedFusionTargetFlocker.CharacterLocalizedName;
	}
	
	private void SetFusionHealth()
	{
		m_fusionHealthBase.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_selectedFusionTargetFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider));
	}
	
	private void SetFusionAttackBase()
	{
		m_fusionAttackBase.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_selectedFusionTargetFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider));
	}

	/// <summary>
	/// Rebuilds the team list, then renders each of the five team slots into render textures keyed
	/// "Team_1" to "Team_5"; slots without a member stop their render.
	/// </summary>
	private void RenderTeamSetup()
	{
		CreateTeam();

		for (int i = 0; i < 5; i++)
		{
			if(i<m_selectedFlockerList.Count)
			{
				var birdData = m_selectedFlockerList[i];
				var contenNameAndModelPairs = new List<ContentNameAndModelPair>()
				{
					new ContentNameAndModelPair(birdData.ItemAssetName + TeamManagementUIContentSuffix, birdData)
				};

				if (m_uiChild.m_RenderTextureManager != null)
				{
					// The model is rendered into the first RawImage under the slot, including
					// inactive ones, and its texture is shared with the other RawImages so they
					// show the same picture.
					var targetRawImages = m_TeamSlots[i].GetComponentsInChildren<RawImage>(true);
					if (targetRawImages.Length > 0)
					{
						m_uiChild.m_RenderTextureManager.RenderContent("Team_" + (i + 1), contenNameAndModelPairs, targetRawImages[0]);
						for (int j = 1; j < targetRawImages.Length; j++)
						{
							targetRawImages[j].texture = targetRawImages[0].texture;
						}
					}
				}
			}
			else
			{
				m_uiChild.m_RenderTextureManager.StopRenderContent("Team_" + (i + 1));
			}
		}
	}

	/// <summary>
	/// Linear search over all pool elements, including inactive ones, for the one whose model has
	/// the given unique id; returns null when there is none.
	/// </summary>
	public FlockerPoolElement GetFlockerPoolElementForUniqueID(int id)
	{
		var elements = m_scrollRect.GetComponentsInChildren<FlockerPoolElement>(true);
		foreach (var element in elements)
		{
			var model = element.GetModel();
			if (model != null && model.Data.UniqueId == id)
			{
				return element;
			}
		}
		return null;
	}

	/// <summary>
	/// Builds the pool over several frames: one element per non-null flocker, parented to the
	/// scroll content with a reset transform, then a frame yield each time the index is a multiple
	/// of FlockerPoolTexturePerFrameCount. Textures are loaded in batches by
	/// LoadAllFlockerTextures.
	/// </summary>
	private IEnumerator SetupMenuElements()
	{
		List<FlockerPoolElement> m_flockerPoolElementList = new List<FlockerPoolElement>();
		for (int i = 0; i < m_flockers.Count; i++)
		{
			FlockerSharedGameData flockerData = m_flockers[i];
			if(flockerData != null)
			{
				FlockerPoolElement flockerPoolElement = Instantiate(m_flockerPoolElementPrefab);
				if(flockerPoolElement != null)
				{
					flockerPoolElement.transform.SetParent(m_scrollRect.content);
					flockerPoolElement.transform.localPosition = Vector3.zero;
					flockerPoolElement.transform.localScale = Vector3.one;
					flockerPoolElement.transform.localRotation = Quaternion.identity;
					// The third argument marks the leader, so this reads index 0 of the selection,
					// which must hold at least one id here.
					flockerPoolElement.SetModel(flockerData, m_selectedFlockerIndizies.Contains(flockerData.Data.UniqueId), m_selectedFlockerIndizies[0] == flockerData.Data.UniqueId);
					m_flockerPoolElementList.Add(flockerPoolElement);
				}
				// With 12 flockers, frames are yielded after indices 0 and 5. At index 10 a
				// texture coroutine starts for elements 0 to 10 and the batch is cleared, and the
				// final call after the loop loads element 11.
				if(i == 10)
				{
					StartCoroutine(LoadAllFlockerTextures(new List<FlockerPoolElement>(m_flockerPoolElementList)));
					m_flockerPoolElementList.Clear();
					yield return new WaitForEndOfFrame();
				}
				else if(i%FlockerPoolTexturePerFrameCount == 0)
				{
					yield return new WaitForEndOfFrame();
				}
			}
		}
		StartCoroutine(LoadAllFlockerTextures(new List<FlockerPoolElement>(m_flockerPoolElementList)));
		m_flockerPoolElementList.Clear();
	}

	/// <summary>
	/// Calls SetContent on one element per frame. Elements that are gone (null under Unity's
	/// comparison) are collected and removed from the list afterwards rather than during the
	/// foreach, which must not modify its list.
	/// </summary>
	private IEnumerator LoadAllFlockerTextures(List<FlockerPoolElement> flockers)
	{
		List<FlockerPoolElement> removeList = new List<FlockerPoolElement>();
		foreach(FlockerPoolElement flockerPoolElement in flockers)
		{
			if (flockerPoolElement != null && flockerPoolElement.gameObject != null)
			{
				flockerPoolElement.SetContent();
				yield return new WaitForEndOfFrame();
			}
			else
			{
				removeList.Add(flockerPoolElement);
			}
		}

		foreach (FlockerPoolElement flockerPoolElement in removeList)
		{
			flockers.Remove(flockerPoolElement);
		}
		yield break;
	}

	/// <summary>
	/// Rebuilds m_selectedFlockerList from the selected ids, fills the team slots, sets the leader
	/// skill text and sums team power. Ids whose flocker is no longer in the inventory are removed
	/// from the selection in place.
	/// </summary>
	private void CreateTeam()
	{
		m_selectedFlockerList.Clear();
		int healthSum = 0;
		m_lastHealthSum = m_currentHealthSum;
		for (int i = 0; i < m_selectedFlockerIndizies.Count; ++i)
		{
			FlockerSharedGameData flockerSharedGameData = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, m_selectedFlockerIndizies[i]);
			// Removing at i and stepping back keeps the loop on the next id: [7, 9, 4] with 9 gone
			// becomes [7, 4], and slots 0 and 1 are filled in order.
			if(flockerSharedGameData == null)
			{
				m_selectedFlockerIndizies.RemoveAt(i);
				i--;
				continue;
			}
			if (i == 0)
			{
				SetLeaderSkillText(flockerSharedGameData);
			}
			m_TeamSlots[i].SetData(flockerSharedGameData, i);
			m_selectedFlockerList.Add(flockerSharedGameData);
			// Each member's power value is truncated to int before summing, so the total shown can
			// be lower than the sum of the fractional values.
			healthSum += (int)flockerSharedGameData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
		}
		for (int i = m_selectedFlockerIndizies.Count; i < m_TeamSlots.Count; ++i)
		{
			TeamSlot teamSlot = m_TeamSlots[i];
			teamSlot.SetEmpty();
		}
		m_currentHealthSum = healthSum;
		if (m_teamHealthText != null)
		{
			m_teamHealthText.text = healthSum.ToString("0");
			// The change animation is queued only for a real change and not right after the screen
			// opened; the first-set flag is then always cleared.
			if (m_lastHealthSum != m_currentHealthSum && !m_firstHealthSet)
			{
				StartCoroutine(ShowHealthChangeQueued(m_currentHealthSum - m_lastHealthSum));
			}
			m_firstHealthSet = false;
		}
	}

/// <summary>
/// Waits until the health animator is idle and not in a transition on layer 0, then fires the
/// update animation once; it does nothing when no animator is assigned.
/// </summary>
private IEnumerator ShowHealthChangeQueued(int change)
{
	if(m_teamHealthAnimator == null)
	{
		yield break;
	}
	// Waiting for Idle keeps rapid team changes from restarting an animation already playing.
	while(m_teamHealthAnimator.IsInTransition(LayerProperty) || !m_teamHealthAnimator.GetCurrentAnimatorStateInfo(LayerProperty).IsName(IdleProperty))
	{
		yield return null;
	}
	
	m_teamHealthAnimator.SetTrigger(ActionProperty);
	// Update(0) consumes the trigger at once, and ResetTrigger then keeps it from firing a second
	// time on the next tick.
	m_teamHealthAnimator.Update(0);
        m_teamHealthAnimator.ResetTrigger(ActionProperty);
}

    /// <summary>
    /// Shows the leader skill's localized name, or the "None" text when there is no leader, no
    /// skill id or no balancing entry for it.
    /// </summary>
    private void SetLeaderSkillText(FlockerSharedGameData leader)
    {
        if (m_leaderSkillText != null)
        {
            CombatSkillBalancingData skill = null;
            if (leader != null && !String.IsNullOrEmpty(leader.BalancingData.CombatLeaderSkill))
            {
                skill = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(leader.BalancingData.CombatLeaderSkill);
            }

            if (skill == null)
            {
                m_leaderSkillText.text = DIContainer.GetLocaService().Tr("flocker_leaderskill_none_name", "None");
            }
            else
            {
                m_leaderSkillText.text = DIContainer.GetLocaService().Tr(skill.LocaID + "_name");
            }
        }
    }

    /// <summary>
    /// Refreshes slot contents and the team-not-full hint from the current selection without
    /// rebuilding the list or the power sum, and clears both health delta texts.
    /// </summary>
    public void UpdateTeam()
    {
		for (int i = 0; i < m_selectedFlockerIndizies.Count; ++i)
		{
			FlockerSharedGameData flockerSharedGameData = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, m_selectedFlockerIndizies[i]);
			if (i == 0)
			{
				SetLeaderSkillText(flockerSharedGameData);
			}
			m_TeamSlots[i].SetData(flockerSharedGameData, i);
		}

		bool teamNotFull = m_selectedFlockerIndizies.Count < m_TeamSlots.Count;

		m_teamNotFullArrow.SetBool("Active", teamNotFull);
		m_teamNotFullText.SetBool("Active", teamNotFull);

		if (teamNotFull)
		{
			// Moves the hint arrow horizontally over the first empty slot; with 3 of 5 selected it
			// points at slot index 3.
			m_teamNotFullArrow.transform.position = new Vector3(m_TeamSlots[m_selectedFlockerIndizies.Count].transform.position.x, m_teamNotFullArrow.transform.position.y, m_teamNotFullArrow.transform.position.z);

		}

		for (int i = m_selectedFlockerIndizies.Count; i < m_TeamSlots.Count; ++i)
		{
			TeamSlot teamSlot = m_TeamSlots[i];
			teamSlot.SetEmpty();
		}
		m_teamHealthDeltaPositiveText.text = string.Empty;
		m_teamHealthDeltaNegativeText.text = string.Empty;
	}

	/// <summary>
	/// Returns the index of the first team slot under the cursor, or -1 when the cursor is over
	/// none.
	/// </summary>
	public int IsCursorOverTeamSlot()
	{
		int count = m_TeamSlots.Count;
		for (int i = 0; i < count; i++)
		{
			if (IsCursorOverRectTransform(m_TeamSlots[i].GetRectTransform()))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the rendered object at this index in the "Team" content of the render texture
	/// manager, or null when there is no manager or too few objects.
	/// </summary>
	public GameObject GetTeamSlotContent(int index)
	{
		if (m_uiChild.m_RenderTextureManager == null)
		{
			return null;
		}
		List<GameObject> rendered = m_uiChild.m_RenderTextureManager.GetRenderedContent("Team");
		if (rendered.Count <= index)
		{
			return null;
		}

		return rendered[index];
	}

	/// <summary>
	/// Updates fusion drop feedback during a drag. A max-level, non-prestigable flocker is marked
	/// invalid while no target is set or while it hovers the target slot. Otherwise the target slot
	/// highlights under the cursor, and the source slot highlights only when both selections exist.
	/// </summary>
	public void UpdateFusionDragStart(FlockerDragElement draggedElement)
	{
        var draggedFlocker = draggedElement.GetPoolElement().GetModel();
        var isFlockerMaxLevel = draggedFlocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider);
		var isMaxLevelNotPrestigable = isFlockerMaxLevel && !draggedFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

        // In this invalid case the method returns early and leaves the slot highlights unchanged.
        if (isMaxLevelNotPrestigable)
		{
			if(m_selectedFusionTargetFlocker == null || IsCursorOverFusionTargetSlot())
			{
				m_fusionRootAnimator.SetBool("TargetInvalid_MaxLevelReached", true);
				return;
			}
		}

        m_fusionRootAnimator.SetBool("TargetInvalid_MaxLevelReached", false);

        if (m_fusionTargetAnimator)
		{
			m_fusionTargetAnimator.SetBool("Highlight", IsCursorOverFusionTargetSlot());
		}
		if (m_fusionSourceAnimator)
		{
			m_fusionSourceAnimator.SetBool("Highlight", m_selectedFusionTargetFlocker != null && m_selectedFusionSourceFlocker != null && IsCursorOverFusionSourceSlot());
		}
	}

	public bool IsCursorOverFusionTargetSlot()
	{
		return IsCursorOverRectTransform(m_fusionTargetSlot);
	}

	public bool IsCursorOverFusionSourceSlot()
	{
		return IsCursorOverRectTransform(m_fusionSourceSlot);
	}

	/// <summary>
	/// Projects the four world corners of the rect through the UI camera and builds their
	/// screen-space bounding box, so rotated or scaled rects are also covered.
	/// </summary>
	bool IsCursorOverRectTransform(RectTransform rectTrans)
	{
		Vector3[] corners = new Vector3[4];
		rectTrans.GetWorldCorners(corners);

		Vector2[] screenCorners = new Vector2[4];
		// Starting values that any on-screen corner replaces: the minimum starts above and the
		// maximum at zero.
		Vector2 min = new Vector2(99999, 99999);
		Vector2 max = Vector2.zero;

		for (int i = 0; i < corners.Length; ++i)
		{
			screenCorners[i] = m_uiCam.WorldToScreenPoint(corners[i]);
			if (screenCorners[i].x < min.x)
			{
				min.x = screenCorners[i].x;
			}
			if (screenCorners[i].x > max.x)
			{
				max.x = screenCorners[i].x;
			}
			if (screenCorners[i].y < min.y)
			{
				min.y = screenCorners[i].y;
			}
			if (screenCorners[i].y > max.y)
			{
				max.y = screenCorners[i].y;
			}
		}

		Rect slotRect = new Rect(min.x, min.y, max.x - min.x, max.y - min.y);
		// Only the first touch is tested, or the mouse when there is no touch. Multi-touch is
		// switched off while this screen is shown, so that touch is the one doing the drag.
		return slotRect.Contains(Input.touchCount > 0 ? Input.touches[0].position : (Vector2)Input.mousePosition);
	}

	public FlockerSharedGameData GetEvolvableFlocker()
    {
		return m_selectedEvolvableFlocker;
	}

	/// <summary>
	/// During a running evolution quest, removal needs a confirmed abort; otherwise the selection
	/// and its renders are simply cleared.
	/// </summary>
	public void RemoveEvolvableFlocker(FlockerSharedGameData targetflocker)
	{
        if (DIContainer.Player.IsEvolutionInProgress())
        {
			AbortEvolutionIfConfirmed(targetflocker);
        }
        else{
			DeactivateEvolutableFlocker();
			UpdateEvolutionDragEnd(null);
		}
	}

	/// <summary>
	/// Shows the abort confirmation with the flocker's localized name in the {flocker} tag; only
	/// confirming starts the server abort, and cancelling does nothing.
	/// </summary>
	private void AbortEvolutionIfConfirmed(FlockerSharedGameData flocker)
    {
		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags.Add("{flocker}", flocker.CharacterLocalizedName);

		UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_abortevolution_header"), DIContainer.GetLocaService().Tr("common_warning_confirmation_abortevolution_label", tags), () =>
		{
			StartCoroutine(EvaluateAbortEvolution());
		}, null);
	}

	/// <summary>
	/// Aborts the running evolution quest on the server, reports the abort to analytics, applies
	/// the result when there is no server error and then clears the evolution selection and visuals
	/// in any case.
	/// </summary>
	IEnumerator EvaluateAbortEvolution()
    {
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		// The shared flag blocks other server requests until it is cleared at the end of this
		// coroutine.
		DIContainerWeb.IsRequestRunningOnServer = true;

		EvolveFlockerResultSharedDataObject evolveFlockerResultSharedDataObject = null;

		DIContainerWeb.LogicLayer.AbortFlockerEvolveQuest(evolveResponse =>
		{
			evolveFlockerResultSharedDataObject = evolveResponse;
		});

		// Polls once per frame until the response callback has stored a result.
		while (evolveFlockerResultSharedDataObject == null)
		{
			yield return null;
		}


        var oldFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(m_selectedEvolvableFlocker.BalancingData.NameId);
        int cachedEvolutionBranch = DIContainer.Player.Data.CurrentEvolutionBranch;
        // CurrentEvolutionBranch counts from 1, so branch 2 reads EvolvableFlockersList[1].
        // m_selectedEvolvableFlocker must still be set here.
        var newFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(oldFlockerBalancing.EvolvableFlockersList[cachedEvolutionBranch - 1]);

        // Analytics failures are caught and logged so they never stop the abort from finishing.
        try
        {
            DIContainer.GetAnalyticsHelper().TrackEvolutionAnalytics(oldFlockerBalancing.NameId, newFlockerBalancing.NameId, "aborted", DIContainer.Player);
        }
        catch
        {
            Debug.LogError(AnalyticExceptionError);
        }


        // GetAndHandleServerErrors returns true when there is no server error, so only a
        // successful response changes the player.
        if (DIContainerWeb.GetAndHandleServerErrors(evolveFlockerResultSharedDataObject.ServerError))
		{
			evolveFlockerResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
		}
		else
		{
			DIContainer.Logger.Error(GetType(), "ServerError while aborting evolution quest: " + evolveFlockerResultSharedDataObject.ServerError + "; unable to apply changes to player.");
		}
		// The evolution visuals are reset whether or not the server applied the abort.
		m_evolutionStateAnimator.SetTrigger("EndEvolutionProgress");
		m_selectedEvolvableFlocker = null;
		DeactivateEvolutableFlocker();
		UpdateEvolutionDragEnd(null);

		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	/// <summary>
	/// Enters evolution mode: refreshes material counts and hidden pool elements, then shows the
	/// running quest, a re-validated earlier selection or an empty slot, and reports the screen
	/// visit.
	/// </summary>
	public void SwitchToTraining()
	{
		m_state = TeamManagerState.Evolution;
		m_scrollRectHandler.SetState(m_state);
		
		SetEvolutionMaterials();
		ReactivateAllPoolElements();
        
		// A running quest takes priority over any earlier selection, which is replaced by the
		// flocker the player data names.
		if (DIContainer.Player.IsEvolutionInProgress())
		{
			m_selectedEvolvableFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.Data.CurrentEvolutionProgressFlockerId);
			SetEvolvableFlocker(m_selectedEvolvableFlocker);
			SetEvolutionProgressState();
			m_evolutionStateAnimator.SetTrigger("SetEvolutionInProgress");

		}
		else if (m_selectedEvolvableFlocker != null)
        {
			// just to be sure the selected flocker still exists after addons have changed
			m_selectedEvolvableFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, m_selectedEvolvableFlocker.Data.UniqueId);
			if (m_selectedEvolvableFlocker != null)
			{
				SetEvolvableFlocker(m_selectedEvolvableFlocker);
				m_evolutionStateAnimator.SetTrigger("SetEvolutionPreview");
			}
			else
			{
				m_evolvableFlockerTeamSlot.SetEmpty();
			}
        }
		else
        {
			m_evolvableFlockerTeamSlot.SetEmpty();
		}

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().RegisterClientTrigger(new QuestTriggerSetup(PELVAVIO.Shared.vLatest.BalancingData.TargetType.VisitScreen, "evolution"));
	}

	/// <summary>
	/// Sets the two invalid-target flags for the dragged flocker: level too low when it is not at
	/// max level, and max evolution when it cannot evolve any further.
	/// </summary>
	public void UpdateEvolutionDragStart(FlockerDragElement draggedElement)
	{
		FlockerSharedGameData draggedFlocker = draggedElement.GetPoolElement().GetModel();
		bool flockerIsMaxLevel = draggedFlocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider);
		bool flockerIsEvolvable = draggedFlocker.IsFlockerEvolvable(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger);
		m_evolutionStateAnimator.SetBool("TargetInvalid_LevelTooLow", !flockerIsMaxLevel);
		m_evolutionStateAnimator.SetBool("TargetInvalid_MaxEvolution", !flockerIsEvolvable);
	}

	/// <summary>
	/// Dropping the selected evolvable flocker outside any slot deselects it, except while its
	/// evolution quest is running. The comparison is by reference.
	/// </summary>
	public void EndEvolutionDragInNowhere(FlockerDragElement dragObject)
	{
		if ((dragObject.GetPoolElement().GetModel() == m_selectedEvolvableFlocker) && !DIContainer.Player.IsEvolutionInProgress())
		{
			DeactivateEvolutableFlocker();
		}
	}

	public void UpdateEvolutionDragEnd(FlockerDragElement draggedElement)
	{
		m_evolutionStateAnimator.SetBool("TargetInvalid_LevelTooLow", false);
		m_evolutionStateAnimator.SetBool("TargetInvalid_MaxEvolution", false);
	}

	public bool IsCursorOverEvolutionSlot()
	{
		return IsCursorOverRectTransform(m_evolvableFlockerRectSlot);
	}
	
	/// <summary>
	/// Fills the five material displays in this fixed order, so m_evolutionMaterialsDisplays needs
	/// at least five entries.
	/// </summary>
	private void SetEvolutionMaterials()
	{
		SetEvolutionMaterial("item_currency_evolution_red", 0);
		SetEvolutionMaterial("item_currency_evolution_yellow", 1);
		SetEvolutionMaterial("item_currency_evolution_white", 2);
		SetEvolutionMaterial("item_currency_evolution_black", 3);
		SetEvolutionMaterial("item_currency_evolution_blue", 4);
	}

    private void CleanUpEvolution()
    {
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionTarget");
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionPreview_1");
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionPreview_2");
		m_evolutionStateAnimator.SetBool("EvolutionTargetSelected", false);
		m_evolutionStateAnimator.SetBool("EvolutionIsBranching", false);
		m_evolvableFlockerTeamSlot.SetEmpty();
	}

	/// <summary>
	/// Shows the player's item for this currency, or a value of 0 when the inventory has no game
	/// data for it.
	/// </summary>
	private void SetEvolutionMaterial(string itemName, int index)
	{
		IInventoryItemSharedGameData itemGameData = null;
		if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, itemName, out itemGameData))
		{
			m_evolutionMaterialsDisplays[index].SetModel(itemGameData);
		}
		else
		{
			m_evolutionMaterialsDisplays[index].UpdateValue(0);
		}
	}

	/// <summary>
	/// Subscribed only while a fusion result is applied. When a flocker leaves the inventory
	/// (negative amount), its id is also removed from the player's selected team list.
	/// </summary>
	public void OnInventoryChanged(InventoryItemType type, IInventoryItemSharedGameData data, int amount)
	{
		if (data.ItemBalancing.ItemType == InventoryItemType.Flocker)
		{
			if (amount < 0)
			{
				FlockerSharedGameData flocker = data as FlockerSharedGameData;
				if(DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId))
				{
					DIContainer.Player.SelectedFlockerList.Remove(flocker.Data.UniqueId);
				}
			}
		}
	}

    /// <summary>
    /// Pays the instant-evolve cost to finish a running quest. Without a running quest it does
    /// nothing; when the cost is not met, the first missing requirement is shown.
    /// </summary>
    public void SkipEvolve()
    {
        var requirements = new List<Requirement>();
		if (DIContainer.Player.IsEvolutionInProgress())
        {
            if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement>() { DIContainer.Player.GetFlockerInstantEvolveCost(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player) }, out requirements))
            {
				StartEvolveOnServer(true);
            }
            else
            {
				if(requirements.Count > 0)
                {
					UIRoot.ShowMissingCurrencyInfo(requirements[0]); //premium only
                }
            }
        }
    }

    /// <summary>
    /// The coroutine is hosted on m_UiRoot, so its lifetime follows that object rather than this
    /// scene.
    /// </summary>
    public void StartEvolveOnServer(bool payed)
    {
        m_UiRoot.StartCoroutine(EvolveFlockerOnServer(payed));
    }

    /// <summary>
    /// Starts the evolution quest for branch 1. It only runs when no quest is active, the evolution
    /// cost is met and any required supertrainers are owned. A missing cost opens the currency
    /// popup, whose callback retries this method.
    /// </summary>
    public void EvolveToFlockerBranch1()
    {
        var requirements = new List<Requirement>();
        // The && stops at a running quest before the cost check fills requirements, so in that
        // case no popup is shown either.
        if (!DIContainer.Player.IsEvolutionInProgress() && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement>() { m_selectedEvolvableFlocker.GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger) }, out requirements))
        {
            if(m_selectedEvolvableFlocker.BalancingData.RequiredSupertrainers != null)
            {
                if(!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, m_selectedEvolvableFlocker.GetRequiredSupertrainers(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger)))
                {
                    UIRoot.ShowNotificationPopup("Missing Supertrainer", "You do not have the supertrainer required for this evolution");
                    return;
                }
            }
            StartCoroutine(StartEvolutionQuestOnServer(m_selectedEvolvableFlocker, 1));
        }
        else if (requirements.Count > 0)
        {
            // Only the first missing requirement is offered; the popup takes its name and its
            // amount truncated to int.
            UIRoot.ShowMissingCurrencyPopup(requirements[0].NameId, (int)requirements[0].Value, "shop_evomaterials", () => EvolveToFlockerBranch1());
        }
    }

    /// <summary>
    /// Same flow as EvolveToFlockerBranch1, starting the quest for branch 2.
    /// </summary>
    public void EvolveToFlockerBranch2()
    {
        var requirements = new List<Requirement>();
        if (!DIContainer.Player.IsEvolutionInProgress() && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement>() { m_selectedEvolvableFlocker.GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger) }, out requirements))
       {
            if (m_selectedEvolvableFlocker.BalancingData.RequiredSupertrainers != null)
            {
                if(!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, m_selectedEvolvableFlocker.GetRequiredSupertrainers(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger)))
                {
                    UIRoot.ShowNotificationPopup("Missing Supertrainer", "You do not have the supertrainer required for this evolution");
                    return;
                }
            }
            StartCoroutine(StartEvolutionQuestOnServer(m_selectedEvolvableFlocker, 2));
        }
        else if (requirements.Count > 0)
        {
            UIRoot.ShowMissingCurrencyPopup(requirements[0].NameId, (int)requirements[0].Value, "shop_evomaterials", () => EvolveToFlockerBranch2());
        }
    }

    /// <summary>
    /// Finishes the running evolution on the server (byPremium marks the paid skip), applies the
    /// result, opens the FlockerEvolution screen with the old flocker and its evolved form, returns
    /// the town to its normal state and clears the evolution selection.
    /// </summary>
    public IEnumerator EvolveFlockerOnServer(bool byPremium)
    {
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}
		DIContainerWeb.IsRequestRunningOnServer = true;
		EvolveFlockerResultSharedDataObject evolveFlockerResultSharedDataObject = null;

        // Flocker id and branch are read before the request, and the evolved flocker is looked up
        // and previewed from these values afterwards.
        int evolutionId = m_selectedEvolvableFlocker.Data.UniqueId;
        int cachedEvolutionBranch = DIContainer.Player.Data.CurrentEvolutionBranch;
		DIContainerWeb.LogicLayer.EvolveFlocker(byPremium, DIContainer.Player.SelectedFlockerList, evolveResponse =>
        {
			evolveFlockerResultSharedDataObject = evolveResponse;
		});

		while (evolveFlockerResultSharedDataObject == null)
		{
			yield return null;
		}
		
		if (DIContainerWeb.GetAndHandleServerErrors(evolveFlockerResultSharedDataObject.ServerError))
		{
			evolveFlockerResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
		}
		else
		{
			DIContainer.Logger.Error(GetType(), "ServerError while evolving flocker on server: " + evolveFlockerResultSharedDataObject.ServerError);
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

        var newResultFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, evolutionId);

        if (newResultFlocker == null)
        {
            DIContainer.Logger.Log(GetType(), "Missing flocker with id " + evolutionId + " which should be the evolved flocker!");
        }
        
        var oldFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(m_selectedEvolvableFlocker.BalancingData.NameId);
        var newFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(oldFlockerBalancing.EvolvableFlockersList[cachedEvolutionBranch - 1]);
        // Pairs the new form's balancing with the pre-evolution data to build the result that
        // FlockerEvolutionUI shows.
        var resultingFlocker = new FlockerGameData(newFlockerBalancing, m_selectedEvolvableFlocker.Data);


        try
        {
            DIContainer.GetAnalyticsHelper().TrackEvolutionAnalytics(oldFlockerBalancing.NameId, newFlockerBalancing.NameId, "success", DIContainer.Player);
        }
        catch
        {
            Debug.LogError(AnalyticExceptionError);
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerEvolutionUI>().SetData(m_selectedEvolvableFlocker, resultingFlocker);

		// The return-to-battle-prep request is handed to the evolution screen and then cleared, so
		// it applies only to this one evolution.
		if (m_returnToBattlePrep)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerEvolutionUI>().SetReturnToBattlePrep();
		}
		m_UiRoot.SwitchUiState("FlockerEvolution", false, MenuAnimationTransition.None);
		m_returnToBattlePrep = false;

		// switch out of team setup
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
		}

		m_evolutionStateAnimator.SetTrigger("EndEvolutionProgress");
		m_selectedEvolvableFlocker = null;
		DeactivateEvolutableFlocker();


        
		// The gate is released before the hard and soft currency displays are refreshed.
		DIContainerWeb.IsRequestRunningOnServer = false;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencyHardPath);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencySoftPath);
    }

    /// <summary>
    /// Starts an evolution quest for the given branch. On success it applies the result, shows the
    /// in-progress state, refreshes materials and, after EvolveDelayAfterStartTime, closes this
    /// screen and starts the quest spawn sequence.
    /// </summary>
    private IEnumerator StartEvolutionQuestOnServer(FlockerSharedGameData selectedEvolvableFlocker, int branch)
    {
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;

		StartEvolveFlockerQuestSharedDataObject startEvolveFlockerQuestSharedDataObject = null;
		
		DIContainerWeb.LogicLayer.StartEvolveFlockerQuest(selectedEvolvableFlocker, branch, evolveQuestResponse =>
		{
			startEvolveFlockerQuestSharedDataObject = evolveQuestResponse;
		});

		while (startEvolveFlockerQuestSharedDataObject == null)
		{
			yield return null;
		}
		
		if (DIContainerWeb.GetAndHandleServerErrors(startEvolveFlockerQuestSharedDataObject.ServerError))
		{
            // A non-None quest error leaves the player unchanged here, and the coroutine still
            // goes on to the close-and-spawn steps below.
            if (startEvolveFlockerQuestSharedDataObject.Error == StartEvolveQuestError.None)
			{
				startEvolveFlockerQuestSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
				SetEvolutionProgressState();
				SetEvolutionMaterials();
			}
		}
		else
		{
			DIContainer.Logger.Error(GetType(), "ServerError while starting evolution quest on server: " + startEvolveFlockerQuestSharedDataObject.ServerError);
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = false;

		// With the default of 0.5 s, the in-progress state is visible briefly before the screen
		// closes.
		yield return new WaitForSeconds(EvolveDelayAfterStartTime);
		
		m_uiChild.RemoveCurrentUiState();
		
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.StartEvolutionQuestSpawnSequence();
    }

    /// <summary>
    /// Shows the instant-finish price with the currency's sprite and amount (truncated to int),
    /// then switches the evolution animator into the in-progress state.
    /// </summary>
    void SetEvolutionProgressState()
	{
		Requirement evoCost = DIContainer.Player.GetFlockerInstantEvolveCost(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player);
		IInventoryItemBalancingData itemBalancingData = DIContainerBalancing.InventoryItemBalancingDataProvider.GetBalancingData(evoCost.NameId);
		m_skipEvolutionQuestPrice.SetSprite(itemBalancingData.AssetBaseId);
		m_skipEvolutionQuestPrice.UpdateValue((int)evoCost.Value);
		m_evolutionStateAnimator.SetBool("EvolutionTargetSelected", true);
		m_evolutionStateAnimator.SetTrigger("EvolutionInProgress");
	}

	/// <summary>
	/// Selects and shows a flocker to evolve: the target render, one generated preview per possible
	/// result at the same level, the evolution cost, and for a single result its stat changes and
	/// skill name. The animator bools show whether the evolution branches.
	/// </summary>
	public void SetEvolvableFlocker(FlockerSharedGameData flockerSharedGameData)
	{
		//prevent changes
		if (DIContainer.Player.IsEvolutionInProgress() && flockerSharedGameData != m_selectedEvolvableFlocker)
		{
			return;
		}

		// The selection is stored and shown below without a null check of its own.
		m_selectedEvolvableFlocker = flockerSharedGameData;
		m_evolvableFlockerTeamSlot.SetData(m_selectedEvolvableFlocker, 0);
		
		if(flockerSharedGameData != null)
        {
			m_evolvableFlockerImage.gameObject.SetActive(true);
			m_evolvableFlockerImageReflection.SetActive(true);
		}

		m_uiChild.m_RenderTextureManager.RenderContent("EvolutionTarget", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_selectedEvolvableFlocker.ItemAssetName + TeamManagementUIContentSuffix, m_selectedEvolvableFlocker) }, m_evolvableFlockerImage);

		m_evolutionResultFlockers.Clear();
		// Previews are new inventory game data generated at the source's level with amount 1; null
		// results are skipped, so a preview index matches a result index only when none fail.
		foreach (string birdName in m_selectedEvolvableFlocker.BalancingData.EvolvableFlockersList)
		{
			FlockerSharedGameData evoBird = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(m_selectedEvolvableFlocker.Data.Level, birdName, 1, EquipmentSource.NoValue) as FlockerSharedGameData;
			if(evoBird != null)
            {
				m_evolutionResultFlockers.Add(evoBird);
			}
		}
		for (var i = 0; i < m_evolutionResultFlockers.Count; i++)
		{
			FlockerSharedGameData bird = m_evolutionResultFlockers[i];
			// Branched evolutions render preview i into its own image; otherwise each preview goes
			// into the single fixed image.
			m_uiChild.m_RenderTextureManager.RenderContent("EvolutionPreview_" + (i + 1).ToString("0"), new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(bird.ItemAssetName + TeamManagementUIContentSuffix, bird) }, m_selectedEvolvableFlocker.HasBranchedEvolution() ? m_evolutionResultMutualImages[i] : m_evolutionResultFixedImage);
		}

		Requirement evoCost = m_selectedEvolvableFlocker.GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger);
		IInventoryItemBalancingData itemBalancingData = DIContainerBalancing.InventoryItemBalancingDataProvider.GetBalancingData(evoCost.NameId);
		foreach (var evoCostPrice in m_evolutionCostPrices)
		{
			evoCostPrice.SetSprite(itemBalancingData.AssetBaseId);
			evoCostPrice.UpdateValue((int)evoCost.Value);
		}

		// Only a non-branching evolution shows stat deltas, using result 0. For example, health
		// going from 1200 to 1500 shows "+300". The "+" is added only for positive changes.
		if (!m_selectedEvolvableFlocker.HasBranchedEvolution())
		{
			FlockerSharedGameData flocker = m_evolutionResultFlockers[0];
			m_evolutionHealthText.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(flocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider));
			m_evolutionDamageText.text = DIContainer.NumberFormatProvider.GetBattleStatsFormat(flocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider));
			int deltaHealth = flocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) - m_selectedEvolvableFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
			int deltaDamage = flocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) - m_selectedEvolvableFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
			m_evolutionHealthChangeText.text = (Math.Sign(deltaHealth) > 0 ? "+" : string.Empty) + DIContainer.NumberFormatProvider.GetBattleStatsFormat(deltaHealth);
			m_evolutionDamageChangeText.text = (Math.Sign(deltaDamage) > 0 ? "+" : string.Empty) + DIContainer.NumberFormatProvider.GetBattleStatsFormat(deltaDamage);
			CombatSkillBalancingData skillBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(flocker.BalancingData.CombatSkill);
			m_evolutionSkillName.text = DIContainer.GetLocaService().Tr(skillBalancing.LocaID + "_name");
		}

		m_evolutionStateAnimator.SetBool("EvolutionTargetSelected", true);
		m_evolutionStateAnimator.SetBool("EvolutionIsBranching", m_selectedEvolvableFlocker.HasBranchedEvolution());
	}

	/// <summary>
	/// Stops the three evolution renders, resets the animator bools, empties the slot, drops the
	/// selection and hides the image and its reflection.
	/// </summary>
	public void DeactivateEvolutableFlocker()
    {
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionTarget");
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionPreview_1");
		m_uiChild.m_RenderTextureManager.StopRenderContent("EvolutionPreview_2");
		m_evolutionStateAnimator.SetBool("EvolutionTargetSelected", false);
		m_evolutionStateAnimator.SetBool("EvolutionIsBranching", false);
		m_evolvableFlockerTeamSlot.SetEmpty();
		m_selectedEvolvableFlocker = null;
		m_evolvableFlockerImage.gameObject.SetActive(false);
		m_evolvableFlockerImageReflection.SetActive(false);
	}

	public void IncreaseInventory()
	{
	}

	/// <summary>
	/// Makes a flocker the fusion target. Null input or a running fusion is ignored and crystals
	/// are refused with a toast. Otherwise the old pool highlight moves to the new element, the
	/// source is dropped and the target is rendered and shown.
	/// </summary>
	public void SetFusionTargetBird(FlockerSharedGameData flockerSharedGameData, FlockerPoolElement element)
	{
		if (flockerSharedGameData == null || FusionProcessRunning)
		{
			return;
		}

        m_fusionRootAnimator.SetBool("TargetInvalid_MaxLevelReached", false);

        // Crystals are refused as targets; the toast uses the "Generic" layout with Header and
        // Content entries.
        if (flockerSharedGameData.IsCrystal(DIContainerLogic.RequirementService))
		{
			var message = new Dictionary<string, string>();
			message.Add("Header", DIContainer.GetLocaService().Tr("common_warning_toast_levelupcrystal_header"));
			message.Add("Content", DIContainer.GetLocaService().Tr("common_warning_toast_levelupcrystal_label"));
			UIRoot.ShowToast("Generic", message);
			return;
		}

		// The remembered id comes from the pool element's model, and StartRefreshUiTransition
		// restores the highlight from it.
		m_selectedFlockerUUID = element.GetModel().Data.UniqueId;

		// if there was allready a target select, hand visible to the hand over new one
		var oldTargetPoolElement = m_selectedFusionTargetFlocker != null ? GetFlockerPoolElementForUniqueID(m_selectedFusionTargetFlocker.Data.UniqueId) : null;

		// Changing the target always drops the source, since the source rules in
		// SetFusionSourceBird depend on the target.
		m_selectedFusionTargetFlocker = flockerSharedGameData;
		m_selectedFusionSourceFlocker = null;
		m_fusionTargetTeamSlot.SetData(m_selectedFusionTargetFlocker, 0);

		if (oldTargetPoolElement != null)
		{
			oldTargetPoolElement.GetAnimator().SetBool("FusionTarget", false);
		}
		m_selectedFusionTargetFlockerPoolElement = element;

		m_selectedFusionTargetFlockerPoolElement.GetAnimator().SetBool("FusionTarget", true);

		if (m_selectedFusionTargetFlocker != null)
		{
			m_fusionTargetSlot.gameObject.SetActive(true);
			if(m_fusionRootAnimator)
			{
				m_fusionRootAnimator.SetBool("FusionTargetSelected", true);
			}
			if (m_fusionTargetAnimator)
			{
				m_fusionTargetAnimator.SetBool("Filled", true);
			}
			m_uiChild.m_RenderTextureManager.RenderContent("FusionTarget", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_selectedFusionTargetFlocker.ItemAssetName + TeamManagementUIContentSuffix, m_selectedFusionTargetFlocker) }, m_fusionTargetImage);

		}
		else
		{
			if (m_fusionRootAnimator)
			{
				m_fusionRootAnimator.SetBool("FusionTargetSelected", false);
			}
			if (m_fusionTargetAnimator)
			{
				m_fusionTargetAnimator.SetBool("Filled", false);
			}
			m_uiChild.m_RenderTextureManager.StopRenderContent("FusionTarget");
			m_fusionTargetSlot.gameObject.SetActive(false);
		}

		UpdateFusion();
	}

	public FlockerSharedGameData GetFusionTargetBird()
	{
		return m_selectedFusionTargetFlocker;
	}

	/// <summary>
	/// Validates a source against the current target, which must be set. The checks run in a fixed
	/// order: fusing with itself, a shiny crystal on a shiny target, a skill crystal at max skill
	/// level, the max-level prestige rules, then a prestige crystal on a target below max level.
	/// Each failure shows a toast, clears the source and refreshes.
	/// </summary>
	public void SetFusionSourceBird(FlockerSharedGameData flockerData)
	{
		// Sources and targets are compared by unique id, not by reference.
		if (flockerData.Data.UniqueId == m_selectedFusionTargetFlocker.Data.UniqueId)
		{
			Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrornotself_header", "Fusing with yourself") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrornotself_desc", "A Flocker cannot be fused with himself!") } });
			m_selectedFusionSourceFlocker = null;
			UpdateFusion();
			return;
		}

		// allways allow normal flockers
		if (m_selectedFusionTargetFlocker.IsShiny(ShinyType.Any) && flockerData.IsCrystalOfType("Shiny", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
			Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerroralreadyshiny_header", "Invalid crystal fusion") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerroralreadyshiny_desc", "The target flocker is already shiny!") } });
			m_selectedFusionSourceFlocker = null;
			UpdateFusion();
			return;
		}

		// A skill-level crystal is rejected once the target's skill is at maximum; other sources
		// can still pass.
		if(m_selectedFusionTargetFlocker.HasMaximumSkillLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) && flockerData.IsCrystalOfType("SkillLevel", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
			Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxskilllevel_header", "Invalid crystal fusion") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxskilllevel_desc", "The target flocker has already reached the maximum skill level") } });
			m_selectedFusionSourceFlocker = null;
			UpdateFusion();
			return;
		}

		if (m_selectedFusionTargetFlocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider)) // maximum level, only allow prestigable flockers and normal flockers here
		{
			// At max level, normal flockers and prestige crystals must meet the prestige rules;
			// any other crystal type skips both checks and is accepted.
			if (!flockerData.IsCrystal(DIContainerLogic.RequirementService) || flockerData.IsCrystalOfType("Prestige", DIContainerBalancing.CombatSkillBalancingDataProvider))
			{
                if (!m_selectedFusionTargetFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider))
				{
					Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxlevel_header", "Maximum level reached") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrormaxlevel_desc", "The target flocker has already reached his maximum level!") } });
					m_selectedFusionSourceFlocker = null;
					UpdateFusion();
					return;
				}

				if (!m_selectedFusionTargetFlocker.CanPrestigeFuse(flockerData, DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainerLogic.RequirementService))
				{
					Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidprestigesource_header", "Invalid prestige fusion") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidprestigesource_desc", "The source bird does not meet the prestige fusion requirements!") } });
					m_selectedFusionSourceFlocker = null;
					UpdateFusion();
					return;
				}
			}
			
		}
        else if (flockerData.IsCrystalOfType("Prestige", DIContainerBalancing.CombatSkillBalancingDataProvider))
        {
			// Below max level, prestige crystals are refused; every other source is accepted.
			Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidcrystal_header", "Invalid crystal fusion") }, { "Content", DIContainer.GetLocaService().Tr("teammanager_toast_fuseerrorinvalidcrystal_desc", "The source crystal cannot be used for normal fusions!") } });
			m_selectedFusionSourceFlocker = null;
			UpdateFusion();
			return;
        }

		// The accepted source is only stored and previewed; the fusion itself starts in
		// RenderFusionSourceBird.
		m_selectedFusionSourceFlocker = flockerData;

		if (m_fusionRootAnimator)
		{
			m_fusionRootAnimator.SetTrigger("Visible");
		}
		UpdateFusion();
	}

	/// <summary>
	/// Animates the XP bars after a fusion. Each level gained fills the delta bar, sweeps the
	/// current bar up to full, fires LevelUp and restarts from zero, stopping at max level. The
	/// last partial level is then swept to its fill, and health and attack gains are shown when the
	/// level rose.
	/// </summary>
	private IEnumerator UpdateXPProgress(FlockerSharedGameData flocker, FlockerSharedDataObject oldDataObj, bool isPrestigeFusion = false)
	{
		m_fusionRootAnimator.SetBool(FusionProcess, true);
		if (m_fusionExpTextDelta)
		{
			m_fusionExpTextDelta.text = string.Empty;
		}

		int levelUps = GetLevelUpsAmount(flocker, oldDataObj, isPrestigeFusion);
		int curLevel = isPrestigeFusion ? oldDataObj.PrestigeLevel : oldDataObj.Level;
		int maxLevel = isPrestigeFusion ? flocker.GetFlockerMaxPrestigeLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) : flocker.GetFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider);
		LevelProgressionBalancingData progressData = null;
		do
		{
			progressData = isPrestigeFusion
				? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + m_selectedFusionTargetFlocker.BalancingData.RarityStars, curLevel + 1, DIContainer.Logger)
				: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, m_selectedFusionTargetFlocker.BalancingData.ProgressionType, curLevel + 1, DIContainer.Logger);

			// For a level-up the target is a full bar; otherwise it is the target's new experience
			// over the next level's points.
			if (levelUps > 0)
			{
				m_fusionExpBarDelta.fillAmount = 1;
			}
			else
			{
				m_fusionExpBarDelta.fillAmount = (isPrestigeFusion ? m_selectedFusionTargetFlocker.PrestigeExperience : m_selectedFusionTargetFlocker.Experience) / (progressData.PointsForLevel);
			}
			do
			{
				// The fill rises by deltaTime per frame, about one full bar per second; without
				// level-ups it is clamped to the delta fill so it cannot overshoot.
				m_fusionExpBarCurrent.fillAmount += Time.deltaTime;
				if (levelUps == 0 && m_fusionExpBarCurrent.fillAmount > m_fusionExpBarDelta.fillAmount)
				{
					m_fusionExpBarCurrent.fillAmount = m_fusionExpBarDelta.fillAmount;
				}
				m_fusionExpTextCurrent.text = Mathf.Floor(m_fusionExpBarCurrent.fillAmount * 100).ToString("0")+"%";
				yield return null;
			} while (m_fusionExpBarCurrent.fillAmount < m_fusionExpBarDelta.fillAmount);
			// fillAmount is clamped to 0 to 1 by Unity's Image, so a completed level reaches
			// exactly 1.
			if (m_fusionExpBarCurrent.fillAmount >= 1)
			{
				--levelUps;
				++curLevel;
				m_fusionRootAnimator.SetTrigger("LevelUp");
				m_fusionExpBarCurrent.fillAmount = 0;
				// At the maximum level the bars empty and the loop ends even if level-ups are
				// left.
				if (curLevel >= maxLevel)
				{
					m_fusionExpBarDelta.fillAmount = 0;
					m_fusionExpTextCurrent.text = ("0%");
					break;
				}
			}
		} while (levelUps > 0 || m_fusionExpBarCurrent.fillAmount < m_fusionExpBarDelta.fillAmount);
		m_fusionRootAnimator.SetBool(FusionProcess, false);

		// The old and new levels are compared through the data built before the server call, so
		// only a real level gain shows the result animation and stat gains.
		if ((isPrestigeFusion ? oldDataObj.PrestigeLevel : oldDataObj.Level) < curLevel)
		{
			m_fusionRootAnimator.SetTrigger("LevelUpResult");
			int oldDamage = 0;
			int oldHealth = 0;
			// The old stats are parsed from the displayed texts; a text that does not parse as an
			// integer leaves 0, so the whole new value is shown as the gain.
			Int32.TryParse(m_fusionAttackBase.text, out oldDamage);
			Int32.TryParse(m_fusionHealthBase.text, out oldHealth);
			m_fusionAttackChange.text = "+" + (m_selectedFusionTargetFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) - oldDamage).ToString();
			m_fusionHealthChange.text = "+" + (m_selectedFusionTargetFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider) - oldHealth).ToString();
			m_fusionTargetTeamSlot.UpdateLevel();
		}
	}

	/// <summary>
	/// Level gain of the fusion: the flocker's current level minus the level in the earlier data; 3
	/// to 5 gives 2.
	/// </summary>
	private int GetLevelUpsAmount(FlockerSharedGameData flocker, FlockerSharedDataObject oldData, bool isPrestigeFusion = false)
	{
		return isPrestigeFusion ? flocker.PrestigeLevel - oldData.PrestigeLevel : flocker.Level - oldData.Level;
	}
	private IEnumerator UpdateFusionStats()
	{
		yield break;
	}

	/// <summary>
	/// Runs one fusion with the selected source. It returns at once when a fusion is running or no
	/// source is set. When the player has enough soft currency for the next level's FuseGoldCost,
	/// it plays the fusion, calls the server, animates XP, waits and lets the source leave.
	/// Otherwise it shows the missing-currency popup and drops the source.
	/// </summary>
	public IEnumerator RenderFusionSourceBird()
	{
        if (FusionProcessRunning)
        {
			yield break;
        }
		if (m_selectedFusionSourceFlocker == null)
		{
			yield break;
		}
        FusionProcessRunning = true;
		// The prestige choice is made once here and passed on, so the whole sequence uses one
		// progression type.
		bool isPrestigeFusion = m_selectedFusionTargetFlocker.IsFlockerPrestigable(DIContainerBalancing.GlobalGamePlayValuesProvider);

		var myData = isPrestigeFusion
			? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + m_selectedFusionTargetFlocker.BalancingData.RarityStars, m_selectedFusionTargetFlocker.PrestigeLevel + 1, DIContainer.Logger)
			: BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, m_selectedFusionTargetFlocker.BalancingData.ProgressionType, m_selectedFusionTargetFlocker.Level + 1, DIContainer.Logger);
		
		// Missing progress data counts as unaffordable and goes to the else branch.
		if (myData != null && DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_currency_soft") >= myData.FuseGoldCost)
		{
			if (m_fusionRootAnimator)
			{
				m_fusionRootAnimator.SetTrigger("SourceSelected");
			}
			if (m_fusionSourceAnimator)
			{
				m_fusionSourceAnimator.SetBool("Filled", true);
			}
			m_uiChild.m_RenderTextureManager.RenderContent("FusionSource", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_selectedFusionSourceFlocker.ItemAssetName + TeamManagementUIContentSuffix, m_selectedFusionSourceFlocker) }, m_fusionSourceImage);
			// The effect and target animations run as independent coroutines that are not awaited.
			StartCoroutine(DelayedAnimateFusionEffect(m_animateFusionEffectDelay));
			StartCoroutine(DelayedAnimateFusionTarget(m_animateFusionTargetDelay));
			var sourceGameObjectList = m_uiChild.m_RenderTextureManager.GetRenderedContent("FusionSource");

			yield return new WaitForSeconds(m_animateFusionTargetDelay);

			// Built from the target's data before the server call; UpdateXPProgress compares its
			// levels with the target's levels afterwards.
			FlockerSharedDataObject dataObjBeforeFusion = new FlockerSharedDataObject(m_selectedFusionTargetFlocker.Data);

			yield return StartCoroutine(EvaluateFusionOnServer());
			yield return StartCoroutine(UpdateXPProgress(m_selectedFusionTargetFlocker, dataObjBeforeFusion, isPrestigeFusion));
			
			// Waits the part of m_fusionExecutionTime not already spent in the target delay.
			yield return new WaitForSeconds(m_fusionExecutionTime - m_animateFusionTargetDelay);
			yield return StartCoroutine(DeactivateSourceBirdAfterRunAway());
			UpdateFusion();
		}
		else
		{
			// This branch also handles missing progress data (myData null): there is no gold cost to
			// show, so only the source is put back.
			if (myData != null)
			{
				var req = new Requirement() { RequirementType = RequirementType.PayItem, NameId = "item_currency_soft", Value = (float)myData.FuseGoldCost };
				UIRoot.ShowMissingCurrencyPopup(req.NameId, (int)req.Value, "shop_softcurrency", null);
			}
			DeactivateSourceBird();
		}
	}
	
	/// <summary>
	/// Sends the fusion to the server, waits for the response, applies it with team cleanup for
	/// removed flockers, syncs the updated target, refreshes changed currencies and shows a toast
	/// for any fusion error.
	/// </summary>
	private IEnumerator EvaluateFusionOnServer()
	{
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;

		FuseFlockerResultSharedDataObject fuseResultSharedDataObject = null;
		DIContainerWeb.LogicLayer.FuseFlockers(m_selectedFusionSourceFlocker, m_selectedFusionTargetFlocker, DIContainer.Player.SelectedFlockerList, fuseResult =>
		{
			fuseResultSharedDataObject = fuseResult;
		});

		while (fuseResultSharedDataObject == null)
		{
			yield return null;
		}

		if (!DIContainerWeb.GetAndHandleServerErrors(fuseResultSharedDataObject.ServerError))
		{
			DIContainer.Logger.Error(GetType(), "ServerError while evaluating fusion on server: " + fuseResultSharedDataObject.ServerError);
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		// The handler is attached only around ApplyChangesOnPlayer, so only inventory changes from
		// this result affect the team list.
		DIContainer.Player.Inventory.InventoryOfTypeChanged += OnInventoryChanged;
		fuseResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
		DIContainer.Player.Inventory.InventoryOfTypeChanged -= OnInventoryChanged;
		// The server's updated target is written back into the inventory copy that the UI reads.
		FlockerSharedGameData.SynchFlockersSharedDataDeltas(DIContainer.Player.Inventory, DIContainerLogic.InventoryService, new List<FlockerSharedDataObject> { fuseResultSharedDataObject.UpdatedFlocker });
		
		// Each changed currency refreshes its own display under CurrenciesDisplay, such as
		// "CurrenciesDisplay.item_currency_soft".
		foreach (var currencyChange in fuseResultSharedDataObject.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencyPath + "." + currencyChange.Key);
		}
		// Each listed error refreshes both currency displays; any other value throws
		// ArgumentOutOfRangeException.
		switch (fuseResultSharedDataObject.Error)
		{
			case FuseFlockerResult.None: break;
			case FuseFlockerResult.SourceFlockerOnAdventure: MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencyHardPath); MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencySoftPath); break;
			case FuseFlockerResult.NotEnoughCurrency: MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencyHardPath); MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencySoftPath); break;
			case FuseFlockerResult.InvalidSourceOrTargetFlocker:
			case FuseFlockerResult.NoFusionWithSelf:
			case FuseFlockerResult.MaxLevel: MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencyHardPath); MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencySoftPath); break;
		    default:
				throw new ArgumentOutOfRangeException();
		}

		if(fuseResultSharedDataObject.Error != FuseFlockerResult.None)
		{
			Chimera.UI.UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("common_error_toast_fusefailed_header") }, { "Content", DIContainer.GetLocaService().Tr("common_error_toast_fusefailed_label") } });
		}

		DIContainerWeb.IsRequestRunningOnServer = false;
	}
	
	/// <summary>
	/// Plays the source's Leave animation, waits until it has finished one full pass, resets the
	/// animator and then clears the source.
	/// </summary>
	private IEnumerator DeactivateSourceBirdAfterRunAway()
	{
		var sourceGameObjectList = m_uiChild.m_RenderTextureManager.GetRenderedContent("FusionSource");

		if (m_sourceBirdLeaveAnimator)
		{
			m_sourceBirdLeaveAnimator.SetTrigger("Leave");
			m_sourceBirdLeaveAnimator.Update(0);
			// The layer index is resolved by name on the scene's own animator, and the wait lasts
			// while the leave animator is in a transition or its normalizedTime is below 1.
			while (m_sourceBirdLeaveAnimator.IsInTransition(anim.GetLayerIndex("Visibility")) || m_sourceBirdLeaveAnimator.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).normalizedTime < 1)
			{
				yield return null;
			}
			m_sourceBirdLeaveAnimator.SetTrigger("Reset");
		}

		DeactivateSourceBird();
	}

	/// <summary>
	/// After the delay, triggers Use on each rendered fusion effect object, taking the Animator
	/// from the object itself or else from a parent.
	/// </summary>
	public IEnumerator DelayedAnimateFusionEffect(float delay)
	{
		yield return new WaitForSeconds(delay);
		var effectGameObjectList = m_uiChild.m_RenderTextureManager.GetRenderedContent("FusionEffect");
		foreach (var item in effectGameObjectList)
		{
			var anim = item.GetComponent<Animator>();
			if (anim == null)
			{
				anim = item.GetComponentInParent<Animator>();
			}
			if (anim != null)
			{
				anim.SetTrigger("Use");
			}
		}
	}

	/// <summary>
	/// After the delay, triggers SetFusionTarget on each rendered target object, taking the
	/// Animator from the object itself or else from a child.
	/// </summary>
	public IEnumerator DelayedAnimateFusionTarget(float delay)
	{
		yield return new WaitForSeconds(delay);
		var goList = m_uiChild.m_RenderTextureManager.GetRenderedContent("FusionTarget");
		foreach (var item in goList)
		{
			var anim = item.GetComponent<Animator>();
			if (anim == null)
			{
				anim = item.GetComponentInChildren<Animator>();
			}
			if (anim != null)
			{
				anim.SetTrigger("SetFusionTarget");
			}
		}
	}

	/// <summary>
	/// Stops the target render, drops the target, resets the slot animators and removes the pool
	/// highlight.
	/// </summary>
	public void DeactivateTargetBird()
	{
		m_uiChild.m_RenderTextureManager.StopRenderContent("FusionTarget");
		m_selectedFusionTargetFlocker = null;
		m_fusionRootAnimator.SetBool("FusionTargetSelected", false);
		if (m_fusionTargetAnimator)
		{
			m_fusionTargetAnimator.SetBool("Filled", false);
			m_fusionTargetAnimator.SetBool("Highlight", false);
		}
		if(m_selectedFusionTargetFlockerPoolElement != null)
		{
			m_selectedFusionTargetFlockerPoolElement.GetAnimator().SetBool("FusionTarget", false);
			m_selectedFusionTargetFlockerPoolElement = null;
		}
	}

	/// <summary>
	/// Ends a fusion or a rejected source: stops the source render, rebuilds the pool from the
	/// inventory so a consumed source disappears, clears the source, plays FusionFinished, clears
	/// FusionProcessRunning, redraws the panel and refreshes the soft currency display.
	/// </summary>
	public void DeactivateSourceBird()
	{
		m_uiChild.m_RenderTextureManager.StopRenderContent("FusionSource");
		StartRefreshUiTransition();
		m_selectedFusionSourceFlocker = null;
		if (m_fusionRootAnimator)
		{
			m_fusionRootAnimator.SetTrigger("FusionFinished");
		}
		if (m_fusionSourceAnimator)
		{
			m_fusionSourceAnimator.SetBool("Filled", false);
			m_fusionSourceAnimator.SetBool("Highlight", false);
		}
		FusionProcessRunning = false;
		UpdateFusion();

		StartRefreshUiTransition();
        m_fusionRootAnimator.SetBool("TargetInvalid_MaxLevelReached", false);
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement(UIElementCurrencySoftPath);
    }

	public FlockerSharedGameData GetFusionSourceBird()
	{
		return m_selectedFusionSourceFlocker;
	}

	/// <summary>
	/// Sets the first-health flag so the first team render plays no change animation, starts the
	/// show animation and turns off multi-touch for as long as the screen is open.
	/// </summary>
	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		m_firstHealthSet = true;
		StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
		Input.multiTouchEnabled = false;
	}

	/// <summary>
	/// Re-syncs the pool with the inventory. m_flockers is rebuilt and sorted, each existing pool
	/// element is reassigned in order, and surplus elements are destroyed. If the team ends up
	/// empty, the first inventory flocker is added and the refresh runs again; otherwise the team
	/// is re-rendered.
	/// </summary>
	public override void StartRefreshUiTransition()
	{
		base.StartRefreshUiTransition();
		if(m_selectedFusionTargetFlockerPoolElement != null)
		{
			m_selectedFusionTargetFlockerPoolElement.GetAnimator().SetBool("FusionTarget", false);
		}

		// Only inventory entries that are FlockerSharedGameData are kept.
		m_flockers = new List<FlockerSharedGameData>();
		foreach (IInventoryItemSharedGameData item in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
		{
			var flockerSharedGameData = item as FlockerSharedGameData;
			if (flockerSharedGameData != null)
			{
				m_flockers.Add(flockerSharedGameData);
			}
		}
		UpdateInventoryLimitText();

		m_flockers.Sort((birdX, birdY) => FlockerSharedGameData.CompareByNumberDescending(birdX, birdY, DIContainerLogic.RequirementService, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider));
		int i = 0;
		// Elements are only reused or destroyed here and none are created, so this relies on the
		// pool built by SetupMenuElements.
		foreach (Transform tr in m_scrollRect.content)
		{
			var flockerPoolElement = tr.GetComponent<FlockerPoolElement>();
			var oldFlocker = flockerPoolElement.GetModel();
			if (i < m_flockers.Count)
			{
				// The third argument marks the team leader, index 0 of the selection; an empty
				// selection (refilled by the workaround below) has no leader.
				flockerPoolElement.SetModel(m_flockers[i], m_selectedFlockerIndizies.Contains(m_flockers[i].Data.UniqueId), m_selectedFlockerIndizies.Count > 0 && m_selectedFlockerIndizies[0] == m_flockers[i].Data.UniqueId);
				flockerPoolElement.SetContent();
				// The highlight is restored only in fusion mode, on the element whose flocker has
				// the remembered target id.
				flockerPoolElement.GetAnimator().SetBool("FusionTarget", m_flockers[i].Data.UniqueId == m_selectedFlockerUUID && m_state == TeamManagerState.Fusion);
			}
			else
			{
				GameObject.Destroy(tr.gameObject);
			}
			i++;
		}

		if (DIContainer.Player.SelectedFlockerList.Count == 0) // workaround since there is a case where the team is empty after fusing (since the top flocker existed twice and got fused from the pool)
		{
			if (DIContainer.Player.Inventory.Items[InventoryItemType.Flocker].Count < 1)
				return;
			var birdData = DIContainer.Player.Inventory.Items[InventoryItemType.Flocker][0] as FlockerSharedGameData;
			if (birdData != null)
			{
				DIContainer.Player.SelectedFlockerList.Add(birdData.Data.UniqueId);
			}
			StartRefreshUiTransition();
		}
		else
		{
			RenderTeamSetup();
		}
	}

	/// <summary>
	/// Leaves the screen unless a fusion is running. It returns the town to its normal state, then
	/// either goes back to battle preparation (when requested) or updates the town team and removes
	/// this UI state.
	/// </summary>
	public void CloseWindow()
	{
		//make sure state cannot be left during fusion process
		if (FusionProcessRunning)
		{
			return;
		}

		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>() != null)
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
		}
		// The battle-prep path removes this state, adds StartCombat and resets the battle
		// preparation UI; the flag is cleared first so it applies once.
		if (m_returnToBattlePrep)
		{
			m_uiChild.RemoveCurrentUiState(true);
			var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			m_returnToBattlePrep = false;
			var battlePreparation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>();
			uiRoot.AddUiState("StartCombat", string.Empty, MenuAnimationTransition.None);
			battlePreparation.ResetUIState();
		}
		else
		{
			var core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
			if (core != null)
			{
				core.UpdateFlockerTeamInTown();
			}

			m_uiChild.RemoveCurrentUiState(false);
			
		}
	}

	/// <summary>
	/// Waits until end of frame, starts the Show animation, enables the impacter if assigned and
	/// reports the add as finished once the Visibility layer rests in Visible.
	/// </summary>
	private IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
	{
		yield return new WaitForEndOfFrame();
		anim.SetTrigger("Show");
		if (m_impacter != null)
		{
			m_impacter.enabled = true;
		}
		// A transition still running counts as not finished, even when the current state is
		// already Visible.
		while (anim.IsInTransition(anim.GetLayerIndex("Visibility")) || !anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Visible"))
		{
			yield return null;
		}
		m_uiChild.OnAddFinished();
	}

	/// <summary>
	/// Turns multi-touch back on, clears the IsNew flag of every flocker along with its persisted
	/// NewFlocker&lt;uniqueId&gt; key, then starts the hide animation.
	/// </summary>
	public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		Input.multiTouchEnabled = true;
		foreach (IInventoryItemSharedGameData item in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
		{
			if (item == null) continue;
			if ((item as IInventoryItemSharedGameData).ItemData.IsNew)
			{
				(item as IInventoryItemSharedGameData).ItemData.IsNew = false;
				// The key is deleted and storage saved only when it exists, with one save call for
				// each deleted key.
				if (item is FlockerSharedGameData && DIContainer.PersistantKeyValueStorage.HasKey("NewFlocker" + (item as FlockerSharedGameData).Data.UniqueId))
				{
					DIContainer.PersistantKeyValueStorage.DeleteKey("NewFlocker" + (item as FlockerSharedGameData).Data.UniqueId);
					DIContainer.PersistantKeyValueStorage.Save((b) => { });
				}
			}
		}

		StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
	}

	/// <summary>
	/// Hides the screen. A fusion in progress on screen is cleared first; once the Visibility layer
	/// shows Hidden, all renders stop and the screen is marked invalid before the UI child is told.
	/// </summary>
	private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
	{
		anim.SetTrigger("Hide");
		if (m_subState == FusionTabState)
		{
			CleanUpFusion();
		}
		while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
		{
			yield return null;
		}
		m_uiChild.m_RenderTextureManager.StopRenderAllContent();
		// Emptying the substate makes the next SetSubstate after reopening run a full switch
		// without cleanup of a stale tab.
		m_subState = string.Empty;
		m_isValid = false;
		m_uiChild.OnRemoveFinished();
	}

	/// <summary>
	/// Toggles play no animation here; a backward toggle reports the toggle as finished, and any
	/// other transition reports an add.
	/// </summary>
	public virtual void StartToggleUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		if (_eMenuTransition != MenuAnimationTransition.Backward)
		{
			m_uiChild.OnAddFinished();
		}
		else
		{
			m_uiChild.OnToggleFinished();
		}
	}

	/// <summary>
	/// Re-enables every inactive pool element and refreshes its team and leader flags from the
	/// selection, whose index 0 is read, so the selection must not be empty.
	/// </summary>
	public void ReactivateAllPoolElements()
	{
		var poolElements = m_scrollRectHandler.GetComponentsInChildren<FlockerPoolElement>(true);
		foreach (var pool in poolElements)
		{
			if (!pool.gameObject.activeInHierarchy)
			{
				pool.gameObject.SetActive(true);
				pool.SetModel(pool.GetModel(), m_selectedFlockerIndizies.Contains(pool.GetModel().Data.UniqueId), m_selectedFlockerIndizies[0] == pool.GetModel().Data.UniqueId);
			}
		}
	}

	/// <summary>
	/// Previews how team power would change if the dragged flocker replaced the member in the
	/// hovered slot. The delta text is cleared when the flocker is already in the team or no slot
	/// is hovered.
	/// </summary>
	public void UpdateTeamDragStart(FlockerDragElement m_dragObject)
	{
		int slotIndex = IsCursorOverTeamSlot();
		if (m_selectedFlockerIndizies.Contains(m_dragObject.GetPoolElement().GetModel().Data.UniqueId) || slotIndex < 0)
		{
			m_teamHealthDeltaPositiveText.text = string.Empty;
			m_teamHealthDeltaNegativeText.text = string.Empty;
		}
		else
		{
			int newTeamHealth = 0;
			for (int i = 0; i < m_selectedFlockerIndizies.Count; ++i)
			{
				int currentUniqueBugId = m_selectedFlockerIndizies[i];
				// Only the hovered slot's id is swapped. Example: members with 300, 250 and 400
				// total 950; dragging one with 500 over slot 1 gives 300 + 500 + 400 = 1200, shown
				// as "+250". Hovering an empty slot past the team adds nothing, so the delta stays
				// blank.
				if (i == slotIndex)
				{
					currentUniqueBugId = m_dragObject.GetPoolElement().GetModel().Data.UniqueId;
				}
				FlockerSharedGameData flockerSharedGameData = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, currentUniqueBugId);
				newTeamHealth += (int)flockerSharedGameData.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
			}
			int oldTeamHealth = 0;
			// The old total is parsed from the text that CreateTeam wrote with format "0", a plain
			// integer.
			Int32.TryParse(m_teamHealthText.text, out oldTeamHealth);
			if (newTeamHealth == oldTeamHealth)
			{
				m_teamHealthDeltaPositiveText.text = string.Empty;
				m_teamHealthDeltaNegativeText.text = string.Empty;
			}
			else
			{
				int delta = newTeamHealth - oldTeamHealth;
				if (delta > 0)
				{
					m_teamHealthDeltaPositiveText.text = "+" + delta.ToString();
					m_teamHealthDeltaNegativeText.text = string.Empty;
				}
				else
				{
					m_teamHealthDeltaPositiveText.text = string.Empty;
					m_teamHealthDeltaNegativeText.text = delta.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Requests that the next close or completed evolution returns to battle preparation; both
	/// paths clear the flag after using it.
	/// </summary>
	public void SetBattlePrepReturn()
	{
		m_returnToBattlePrep = true;
	}

	/// <summary>
	/// Waits for the States layer of the fusion root animator to enter LevelUpResult and then leave
	/// it, then clears the fusion fully, releases FusionProcessRunning and refreshes panel and
	/// pool.
	/// </summary>
	private IEnumerator RemoveFusionTargetAfterLevelUp()
	{
		while (!m_fusionRootAnimator.GetCurrentAnimatorStateInfo(m_fusionRootAnimator.GetLayerIndex("States")).IsName("LevelUpResult"))
		{
			yield return null;
		}
		while (m_fusionRootAnimator.GetCurrentAnimatorStateInfo(m_fusionRootAnimator.GetLayerIndex("States")).IsName("LevelUpResult"))
		{
			yield return null;
		}
		CleanUpFusion();
		FusionProcessRunning = false;
		UpdateFusion();
		StartRefreshUiTransition();
        m_fusionRootAnimator.SetBool("TargetInvalid_MaxLevelReached", false);
    }

    /// <summary>
    /// Builds the requirement hint for a prestige source. Each requirement fills one tag ({rarity},
    /// {color} or {name}) with colored text, and the text key ends in the requirement count as two
    /// digits, so two requirements read "..._label_02". Null gives an empty string.
    /// </summary>
    string GetPrestigeFusionRequirementText(List<Requirement> requirements)
	{
		if (requirements == null) return string.Empty;

		Dictionary<string, string> tags;
		PreparePrestigeFusionTextTags(out tags);
		var rarityTag = string.Empty;
		var colorTag = string.Empty;
		string colorStartTag = string.Empty;
		string colorEndTag = string.Empty;
		foreach (var requirement in requirements)
		{
			switch (requirement.RequirementType)
			{
				case RequirementType.HasMinimumRarity:
					int maxFlockerRarity;
					if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_flocker_rarity", out maxFlockerRarity))
						maxFlockerRarity = 5;
					colorStartTag = RGBtoHex(m_fusionRarityRequirementColor);
					rarityTag = "{rarity}";
					// Example with a max rarity of 5: a minimum of 4 reads "4 or more star", while
					// a minimum of 5 omits "or more".
					colorTag = requirement.Value.ToString("0") + (requirement.Value < maxFlockerRarity ? (" " + DIContainer.GetLocaService().Tr("teammanager_helpmessage_prestigesourceormore", "or more")) : string.Empty) + " " + DIContainer.GetLocaService().Tr("teammanager_helpmessage_prestigesourcerarity", "star");
					break;
				case RequirementType.HasFlockerColor:
					colorStartTag = GetColorForBirdType(requirement.NameId);
					rarityTag = "{color}";
					colorTag = DIContainer.GetLocaService().Tr("teammanager_helpmessage_prestigesource" + requirement.NameId.ToLower(), requirement.NameId);
					break;
				case RequirementType.HasFlockerName:
					var flockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(requirement.NameId);
					if (flockerBalancing == null) continue;
					colorStartTag = RGBtoHex(m_fusionNameRequirementColor);
					rarityTag = "{name}";
					colorTag = DIContainer.GetLocaService().Tr(flockerBalancing.LocaBaseId);
					break;
				case RequirementType.HasCrystalFlocker:
					// Crystal balancing is looked up by the NameId plus "_e0"; an unknown id skips
					// this requirement.
					var crystalBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(requirement.NameId + FlockerDefaultLevelSuffix);
					if (crystalBalancing == null) continue;
					colorStartTag = RGBtoHex(m_fusionNameRequirementColor);
					rarityTag = "{name}";
					colorTag = DIContainer.GetLocaService().Tr(crystalBalancing.LocaBaseId);
					break;
			}
			// Requirements without a tag or text add nothing; a color, when present, is wrapped as
			// <color=#RRGGBB>...</color>.
			if (string.IsNullOrEmpty(rarityTag) || string.IsNullOrEmpty(colorTag)) continue;
			if (!string.IsNullOrEmpty(colorStartTag))
			{
				colorStartTag = "<color=" + colorStartTag + ">";
				colorEndTag = "</color>";
			}

			tags[rarityTag] = colorStartTag + colorTag + colorEndTag;
		}

		// Tags not filled stay empty from PreparePrestigeFusionTextTags, so a placeholder is never
		// left in the text.
		return DIContainer.GetLocaService().Tr("teammanager_helpmessage_prestigesourcerequirement_label_" + requirements.Count.ToString("00"), tags);
	}

    /// <summary>
    /// Starts all three placeholders as empty strings so every key used by the localized texts
    /// exists.
    /// </summary>
    private void PreparePrestigeFusionTextTags(out Dictionary<string, string> tags)
    {
		tags = new Dictionary<string, string>();
		tags.Add("{rarity}", string.Empty);
		tags.Add("{color}", string.Empty);
		tags.Add("{name}", string.Empty);
	}

	/// <summary>
	/// Finds the mapping for a bird type by case-insensitive name and returns its color as hex; the
	/// first match wins, and an unknown type gives an empty string, which means no color tag.
	/// </summary>
	private string GetColorForBirdType(string birdType)
	{
		birdType = birdType.ToLower();
		foreach (var birdTypeMapping in m_birdTypeColorMapping)
		{
			if (birdType != birdTypeMapping.m_BirdType.ToLower())
				continue;

			return RGBtoHex(birdTypeMapping.m_Color);
		}
		return string.Empty;
	}

	/// <summary>
	/// Turns a color into #RRGGBB by scaling each channel to 0 to 255 and rounding; (1, 0.2, 0)
	/// gives "#FF3300". Alpha is dropped.
	/// </summary>
	private string RGBtoHex(Color color)
	{
		return String.Format("#{0:X2}{1:X2}{2:X2}",
			Mathf.RoundToInt(color.r * 255),
			Mathf.RoundToInt(color.g * 255),
			Mathf.RoundToInt(color.b * 255)
		);
	}

	/// <summary>
	/// True when the flocker sits within the top fraction of the sorted pool, rebuilding the list
	/// from the inventory when it is empty. A flocker not found in the list gets index -1, which
	/// also counts as in the top.
	/// </summary>
	public bool IsFlockerInTopPercent(FlockerSharedGameData flocker, float percent)
	{
		if (flocker == null)
			return false;

		if (m_flockers == null || m_flockers.Count <= 0)
		{
			m_flockers = new List<FlockerSharedGameData>();
			foreach (IInventoryItemSharedGameData item in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
			{
				var flockerSharedGameData = item as FlockerSharedGameData;
				if (flockerSharedGameData == null)
					continue;
				m_flockers.Add(flockerSharedGameData);
			}
		}

		var selectedIdx = m_flockers.FindIndex(0, data => data.Data.UniqueId == flocker.Data.UniqueId);
		// At least the first place always counts: 25 flockers at 0.1 give ceil(2.5) = 3, so
		// indices 0 to 2; 5 flockers at 0.1 give only index 0.
		var cutOff = Mathf.Max(1, Mathf.CeilToInt(m_flockers.Count * percent)) - 1;

		return selectedIdx <= cutOff;
	}

	public bool IsFusionSourceInTopPercent(float percent)
	{
		return IsFlockerInTopPercent(m_selectedFusionSourceFlocker, percent);
	}

	public bool IsFusionSourceEvolving()
	{
		return DIContainer.Player.IsFlockerInEvolution(m_selectedFusionSourceFlocker);
	}

	public bool HasFusionSource()
	{
		return m_selectedFusionSourceFlocker != null;
	}

	/// <summary>
	/// Asks before fusing a top-ranked source; the percentage is shown ×100 (0.1 shows as 10).
	/// Confirming runs the fusion, and cancelling drops the source.
	/// </summary>
	public void ShowFuseTopFlockerPopup(float percent)
	{
		var tags = new Dictionary<string, string>();
		tags.Add("{flocker}", m_selectedFusionSourceFlocker.CharacterLocalizedName);
		tags.Add("{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(percent * 100));

		UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_fusehighflocker_header"), DIContainer.GetLocaService().Tr("common_warning_confirmation_fusehighflocker_label", tags), () =>
		{
			StartCoroutine(RenderFusionSourceBird());
		}, () =>
		{
			DeactivateSourceBird();
		});
	}

	/// <summary>
	/// Asks before fusing a source that is in an evolution quest, choosing the header and label
	/// variant by whether the source is also top-ranked. Confirming aborts the evolution and then
	/// runs the fusion.
	/// </summary>
	public void ShowFuseEvolvingFlockerPopup()
	{
		var tags = new Dictionary<string, string>();
		tags.Add("{flocker}", m_selectedFusionSourceFlocker.CharacterLocalizedName);
		tags.Add("{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(TopFlockerPercentage * 100));

		bool sourceIsInTop = IsFusionSourceInTopPercent(TopFlockerPercentage);

		UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr(sourceIsInTop ? "common_warning_confirmation_fusehighevolving_header" : "common_warning_confirmation_fuseevolving_header"), DIContainer.GetLocaService().Tr(sourceIsInTop ? "common_warning_confirmation_fusehighevolving_label" : "common_warning_confirmation_fuseevolving_label", tags), () =>
		{
			AbortEvolutionAndExecuteAction(() =>
			{
				StartCoroutine(RenderFusionSourceBird());
			});
		}, () =>
		{
			DeactivateSourceBird();
		});
	}

	public void AbortEvolutionAndExecuteAction(Action followUp)
	{
		StartCoroutine(EvaluateEvolutionAbortionAndExecuteAction(followUp));
	}

	/// <summary>
	/// Waits for the abort coroutine to finish completely before running followUp. If another
	/// request holds the gate, the abort ends at once and followUp still runs.
	/// </summary>
	IEnumerator EvaluateEvolutionAbortionAndExecuteAction(Action followUp)
	{
		yield return StartCoroutine(EvaluateAbortEvolution());

		if (followUp != null)
		{
			followUp();
		}
	}

	/// <summary>
	/// Forwards the cancel to the scroll rect handler, which owns the drag state.
	/// </summary>
	public void CancelDrag()
	{
		m_scrollRectHandler.CancelDrag();
	}
}
