/*
 * Runs the team manager's evolution panel. One slot holds the creature to evolve; its balancing
 * data gives the possible evolution results, and the panel shows the selected result's stats,
 * skill, cost and 3D preview. GenerateEvolveResultFlockers must run before UpdateStats, because
 * UpdateStats indexes m_evolutionResultFlockers with m_selectedResultFlockerindex. Server actions
 * (start an instant evolution, start an evolution quest, skip a running evolution by paying,
 * abort) run as coroutines. Each is guarded by the shared DIContainerWeb.IsRequestRunningOnServer
 * flag, polls until its callback fills a response object, applies the response to the player, and
 * then changes UI state.
 */
using Chimera.Library.Components.Interfaces;
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EvolutionUI : MonoBehaviour {

  [SerializeField]
  private TeamManagerMainUI m_teamManager;

  [SerializeField]
  private Animator m_rootAnimator;


  [Header("Current Evolution")]
  [SerializeField]
  private FusionSlot m_evolutionSlot;
  [SerializeField]
  private List<UICurrency> m_evolutionMaterialsDisplays;

  [Header("Stats Values")]
  [SerializeField]
  private TextMeshProUGUI m_powerCurrent;
  [SerializeField]
  private TextMeshProUGUI m_powerDelta;
  [SerializeField]
  private Animator m_powerAnimator;

  [SerializeField]
  private TextMeshProUGUI m_healthCurrent;
  [SerializeField]
  private TextMeshProUGUI m_healthDelta;
  [SerializeField]
  private Animator m_healthAnimator;

  [SerializeField]
  private TextMeshProUGUI m_attackCurrent;
  [SerializeField]
  private TextMeshProUGUI m_attackDelta;
  [SerializeField]
  private Animator m_attackAnimator;

  [SerializeField]
  private TextMeshProUGUI m_skillName;
  [SerializeField]
  private TextMeshProUGUI m_evolvedPrice;

  [Header("Names")]
  [SerializeField]
  private TextMeshProUGUI m_evolvedFlockerName;
  [SerializeField]
  private TextMeshProUGUI m_baseFlockerName;
  [SerializeField]
  private Animator m_nameAnimator;
  /// <summary>
  /// Shown only when there are two or more possible results, so the player can cycle them with
  /// NextEvolutionTarget and PrevEvolutionTarget.
  /// </summary>
  [SerializeField]
  private List<GameObject> m_nameSelectionButtons;

  [SerializeField]
  private Image m_evolutionPriceIcon;

  [SerializeField]
  private Image m_evolvedSkillIcon;

  [SerializeField]
  private Image m_skipEvolutionQuestPriceIcon;
  [SerializeField]
  private TextMeshProUGUI m_skipEvolutionQuestPrice;

  [Header("PreviewSettings"), SerializeField]
  private RawImage m_flockerPreviewImage;


  [Header("Overwrite Actions"), SerializeField]
  private UnityEvent OnEvolutionStartClicked;

  /// <summary>
  /// Zero-based position in m_evolutionResultFlockers. The server is sent this value plus one as
  /// the branch number, so index 0 is branch 1.
  /// </summary>
  private int m_selectedResultFlockerindex = 0;
  /// <summary>
  /// Rebuilt by GenerateEvolveResultFlockers with one entry for each name in the target's
  /// EvolvableFlockersList that yields a FlockerSharedGameData.
  /// </summary>
  List<FlockerSharedGameData> m_evolutionResultFlockers = new List<FlockerSharedGameData>();

  /// <summary>
  /// Chooses one of three root animator states. A running evolution forces the slot to the player's
  /// in-progress creature; otherwise any creature already in the slot is kept, and an empty slot
  /// selects the target-picking state. UpdateStats runs last in every case.
  /// </summary>
  public void SetData() {

    if (DIContainer.Player.IsEvolutionInProgress()) {
      m_evolutionSlot.SetData(DIContainer.Player.GetFlockerInEvolutionProgress());
      // Runs after the slot is set, so the results are built from the in-progress creature and not
      // from whatever the slot held before.
      GenerateEvolveResultFlockers();
      m_rootAnimator.SetTrigger("SetTrainingInProgress");
    } else if (m_evolutionSlot.GetFlocker() != null) {
      // Generation can come before SetData here because the slot already holds this same creature.
      GenerateEvolveResultFlockers();
      m_evolutionSlot.SetData(m_evolutionSlot.GetFlocker());
      m_rootAnimator.SetTrigger("SetStartTraining");
    } else {
      m_evolutionSlot.SetData(null);
      m_rootAnimator.SetTrigger("SetSelectTarget");
    }

    UpdateStats();
  }

  private void RenderPreviewFlocker() {
    // Takes the first UIChild among the parents, including inactive ones, so some ancestor must
    // carry a UIChild or the index throws.
    UIChild[] children = GetComponentsInParent<UIChild>(true);
    UIChild renderer = children[0];

    //preview flocker
    renderer.m_RenderTextureManager.StopRenderContent("Preview1");
    renderer.m_RenderTextureManager.StopRenderContent("Preview2");
    // With an empty result list, for example after CleanUp, both previews stay stopped and nothing
    // new is rendered.
    if (m_evolutionResultFlockers.Count > 0) {
      //add data to render
 
      List<ContentNameAndModelPair> models = new List<ContentNameAndModelPair>();
      // Builds the model list as a rotation that starts at the selected result. With three results
      // and index 1, the order is 1, 2, 0, so the selected model always comes first.
      int selectedResultFlockerIndex = m_selectedResultFlockerindex;
      for (int i = 0; i < m_evolutionResultFlockers.Count; i++) {
        models.Add(new ContentNameAndModelPair(m_evolutionResultFlockers[selectedResultFlockerIndex].ItemAssetName + "_UI", m_evolutionResultFlockers[selectedResultFlockerIndex]));
        selectedResultFlockerIndex++;
        if ((selectedResultFlockerIndex) >= m_evolutionResultFlockers.Count) {
          selectedResultFlockerIndex = 0;

        }

      }



      // The content name comes from the result count: one result renders into "Preview1" and two
      // into "Preview2". For a count of 2 the other name, "Preview1", is stopped first.
      renderer.m_RenderTextureManager.StopRenderContent((m_evolutionResultFlockers.Count == 2) ? "Preview1" : "Preview2");
      renderer.m_RenderTextureManager.RenderContent("Preview" + m_evolutionResultFlockers.Count, models, m_flockerPreviewImage);
    }
  }

  /// <summary>
  /// The material counters refresh even when the slot is empty. Everything after the early return
  /// needs the result list to hold an entry at m_selectedResultFlockerindex.
  /// </summary>
  public void UpdateStats() {
    SetEvolutionMaterials();
    if (m_evolutionSlot.GetFlocker() == null) {
      return;
    }
    FlockerSharedGameData fToEvolve = m_evolutionSlot.GetFlocker();
    FlockerSharedGameData evolvedFlocker = m_evolutionResultFlockers[m_selectedResultFlockerindex];

    m_baseFlockerName.text = fToEvolve.ItemLocalizedName;
    // The "Current" fields show the creature being evolved and the "Delta" fields show the
    // selected result. The "0" format rounds to whole numbers, so 152.6 shows as 153.
    m_powerCurrent.text = fToEvolve.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider).ToString("0");
    m_powerDelta.text = evolvedFlocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider).ToString("0");

    m_healthCurrent.text = fToEvolve.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString("0");
    m_healthDelta.text = evolvedFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString("0");

    m_attackCurrent.text = fToEvolve.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString("0");
    m_attackDelta.text = evolvedFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider).ToString("0");

    // The skill name is the localized LocaID plus "_name" from the result's combat-skill
    // balancing.
    CombatSkillBalancingData skillBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(evolvedFlocker.BalancingData.CombatSkill);
    m_skillName.text = DIContainer.GetLocaService().Tr(skillBalancing.LocaID + "_name");

    m_evolvedFlockerName.text = evolvedFlocker.ItemLocalizedName;

    // The price is taken from the creature being evolved, not from the result. Its NameId selects
    // the currency balancing, whose AssetBaseId forms the sprite name "Icon_" + id. The int cast
    // truncates, so 12.7 shows as 12.
    Requirement cost = fToEvolve.GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger);
    IInventoryItemBalancingData currencyBalancing = DIContainerBalancing.InventoryItemBalancingDataProvider.GetBalancingData(cost.NameId);
    m_evolutionPriceIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + currencyBalancing.AssetBaseId) as Sprite;
    m_evolvedPrice.text = ((int)cost.Value).ToString();

    // The skill icon name is keyed by the result's BirdType.
    m_evolvedSkillIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_FlockerSkill_" + evolvedFlocker.BalancingData.BirdType) as Sprite;

    foreach (GameObject item in m_nameSelectionButtons) {
      item.SetActive(m_evolutionResultFlockers.Count > 1);
    }
    // Because the skip price and preview are refreshed at the end, every change of target or
    // result redraws the preview.
    SetEvolutionSkipPrice();
    RenderPreviewFlocker();

  }

  /// <summary>
  /// Returns 0 when the cursor is over the slot and -1 otherwise. HighlightEvolutionSlot treats any
  /// value of 0 or more as "highlight", so the two methods share this slot-index convention.
  /// </summary>
  internal int IsCursorOverEvolutionSlot() {
    if (m_teamManager.IsCursorOverRectTransform(m_evolutionSlot.GetComponent<RectTransform>())) {
      return 0;
    }
    return -1;
  }


  /// <summary>
  /// A creature that fails the checks is replaced by null, so a rejected drop clears the slot. The
  /// trigger depends on the old and new contents: filled to empty fires TargetDeselected, empty to
  /// filled fires TargetSelected, filled to filled fires TargetChanged, and empty to empty fires
  /// none.
  /// </summary>
  internal void SetEvolutionSlot(FlockerSharedGameData flockerData) {

    bool isEvolveAble = CheckIfFlockerIsEvolveable(flockerData);
    if (!isEvolveAble) {
      flockerData = null;
    }

    if (flockerData == null && m_evolutionSlot.GetFlocker() != null) {
      m_rootAnimator.SetTrigger("TargetDeselected");
    } else if (flockerData != null && m_evolutionSlot.GetFlocker() == null) {
      m_rootAnimator.SetTrigger("TargetSelected");
     } else if (flockerData != null && m_evolutionSlot.GetFlocker() != null) {
      m_rootAnimator.SetTrigger("TargetChanged");
    }
    m_evolutionSlot.SetData(flockerData);
    // The placement animation plays on every call, including when the slot is cleared.
    m_evolutionSlot.PlayGetPlaced();

    // Results are rebuilt before UpdateStats, which reads them.
    GenerateEvolveResultFlockers();
    UpdateStats();

    // CheckIfFlockerIsEvolveable returns true for null, so this tutorial call is also reached when
    // the slot is cleared.
    if (isEvolveAble) {
      DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("SetEvolutionFlocker", string.Empty);
    }
  }

  /// <summary>
  /// Null counts as acceptable because it means "clear the slot". If an evolution is running,
  /// clearing opens the abort confirmation. The caller still clears the slot at once, and after a
  /// confirmed, successful abort the slot is set again through EvaluateAbortAndSetFlocker.
  /// </summary>
  private bool CheckIfFlockerIsEvolveable(FlockerSharedGameData flockerData) {
    if (flockerData == null) {
      if (DIContainer.Player.IsEvolutionInProgress()) {
        AbortEvolutionIfConfirmed(m_evolutionSlot.GetFlocker());
      }
      return true;
    }

    // Two gates, in order: the creature must be at max level, and then the balancing must allow a
    // further evolution. Each gate shows its own localized warning and rejects the creature.
    if (!flockerData.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider)) {
      m_evolutionSlot.ShowWarning(DIContainer.GetLocaService().Tr("teammanager_warningmessage_evolutionnotmaxlevel", "The flocker has already reached the maximum evolution!"));
      return false;
    }
    if (!flockerData.IsFlockerEvolvable(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger)) {
      m_evolutionSlot.ShowWarning(DIContainer.GetLocaService().Tr("teammanager_warningmessage_maxevolution", "The flocker has already reached the maximum evolution!"));
      return false;
    }
    return true;
  }

  private void SetEvolutionMaterials() {
    // Fixed mapping: displays 0 to 4 show the red, yellow, white, black and blue evolution
    // currencies.
    m_evolutionMaterialsDisplays[0].Refresh("item_currency_evolution_red", false);
    m_evolutionMaterialsDisplays[1].Refresh("item_currency_evolution_yellow", false);
    m_evolutionMaterialsDisplays[2].Refresh("item_currency_evolution_white", false);
    m_evolutionMaterialsDisplays[3].Refresh("item_currency_evolution_black", false);
    m_evolutionMaterialsDisplays[4].Refresh("item_currency_evolution_blue", false);
  }


  /// <summary>
  /// Builds throwaway preview items through the inventory service at the target's level with count
  /// 1, then copies the two shiny flags so the preview matches the target. Results that don't cast
  /// to FlockerSharedGameData are skipped.
  /// </summary>
  public void GenerateEvolveResultFlockers() {
    m_evolutionResultFlockers.Clear();
    FlockerSharedGameData flockerToEvolve = m_evolutionSlot.GetFlocker();
    if (flockerToEvolve != null) {
      foreach (string evolvableFlocker in flockerToEvolve.BalancingData.EvolvableFlockersList) {
        FlockerSharedGameData flocker = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(flockerToEvolve.Data.Level, evolvableFlocker, 1, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.NoValue) as FlockerSharedGameData;
        
        if (flocker != null) {
          flocker.Data.IsShinyExp = m_evolutionSlot.GetFlocker().Data.IsShinyExp;
          flocker.Data.IsShinyGold = m_evolutionSlot.GetFlocker().Data.IsShinyGold;
          m_evolutionResultFlockers.Add(flocker);
        }

      }
    }
    // Clamps the selection after a rebuild. If the list shrinks from three entries to two while
    // index 2 is selected, the index falls back to 0.
    if (m_selectedResultFlockerindex >= m_evolutionResultFlockers.Count) {
      m_selectedResultFlockerindex = 0;
    }

  }

  public void NextEvolutionTarget() {
    m_rootAnimator.SetTrigger("EvolutionChanged");
    m_selectedResultFlockerindex++;
    // Wraps forward: with three results, index 2 becomes 0.
    if (m_selectedResultFlockerindex >= m_evolutionResultFlockers.Count) {
      m_selectedResultFlockerindex = 0;
    }
    UpdateStats();
  }

  public void PrevEvolutionTarget() {
    m_rootAnimator.SetTrigger("EvolutionChanged");
    m_selectedResultFlockerindex--;
    // Wraps backward: with three results, index 0 becomes 2.
    if (m_selectedResultFlockerindex < 0) {
      m_selectedResultFlockerindex = m_evolutionResultFlockers.Count-1;
    }
    UpdateStats();
  }

  public void OnStartEvolutionClicked() {
    List<Requirement> missingRequirements = new List<Requirement>();
    // If an evolution is already in progress, the || short-circuits, the cost check never runs and
    // missingRequirements stays empty, so the method returns without a popup. When the cost is not
    // met, the first missing requirement opens the currency popup, with this same method as the
    // retry action.
    if (DIContainer.Player.IsEvolutionInProgress() || !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement>() { m_evolutionSlot.GetFlocker().GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger) }, out missingRequirements)) {
      if(missingRequirements.Count > 0) {
        Chimera.UI.UIRoot.ShowMissingCurrencyPopup(missingRequirements[0].NameId, (int)missingRequirements[0].Value, "shop_evomaterials", OnStartEvolutionClicked);
      }
      return;
    }

    // The supertrainer check runs only when the balancing lists required supertrainers.
    if (m_evolutionSlot.GetFlocker().BalancingData.RequiredSupertrainers != null) {
      if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, m_evolutionSlot.GetFlocker().GetRequiredSupertrainers(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger))) {
        Chimera.UI.UIRoot.ShowNotificationPopup("Missing Supertrainer", "You do not have the supertrainer required for this evolution");
        return;
      }
    }

    // The quest id comes from the NameId of the result at the one-based branch. If that quest has
    // at least one task, the evolution starts as a quest; otherwise it is applied at once.
    string questId = "quest_evolve_" + m_evolutionSlot.GetFlocker().GetFlockerEvoltion(DIContainerLogic.InventoryService, m_selectedResultFlockerindex + 1).BalancingData.NameId;

    QuestBalancingData questBalancing = DIContainerBalancing.QuestBalancingDataProvider.GetBalancingData(questId);

    
    if (questBalancing == null || questBalancing.QuestTasks == null || questBalancing.QuestTasks.Count <= 0) {
      //just evolve
      StartCoroutine(EvolveFlockerOnServer(false, false, m_selectedResultFlockerindex + 1));
    } else {
      //start evolve quest
      StartCoroutine(StartEvolutionQuestOnServer(m_evolutionSlot.GetFlocker(),  m_selectedResultFlockerindex + 1));
    }



    if (OnEvolutionStartClicked != null) {
      OnEvolutionStartClicked.Invoke();
    }
  }

  public void SkipEvolve() {
    List<Requirement> missingRequirements = new List<Requirement>();
    // This guard is the reverse of the start guard: skipping works only while an evolution is in
    // progress, and it charges the player's instant-evolve cost.
    if (!DIContainer.Player.IsEvolutionInProgress() || !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, new List<Requirement>() { DIContainer.Player.GetFlockerInstantEvolveCost(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player) }, out missingRequirements)) {
      if (missingRequirements.Count > 0) {
        Chimera.UI.UIRoot.ShowMissingCurrencyInfo(missingRequirements[0], false);
      }
      return;
    }

    // Uses the defaults byQuest = true and branch = 0, so the creature id and branch are read from
    // player data and not from the slot.
    StartEvolveOnServer(true);
  }

  public void StartEvolveOnServer(bool payed) {
      // Started on UIRoot, so the request keeps running even if this panel's GameObject is
      // deactivated while waiting.
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().StartCoroutine(EvolveFlockerOnServer(payed));
    
  }

  /// <summary>
  /// Returns at once if another request holds the shared flag. Every path after setting the flag
  /// clears it again. With byQuest, the creature id and branch come from the player's current
  /// evolution; without it, they come from the slot and the branch argument.
  /// </summary>
  public IEnumerator EvolveFlockerOnServer(bool byPremium, bool byQuest = true, int branch = 0) {
    if (DIContainerWeb.IsRequestRunningOnServer) {
      yield break;
    }
    DIContainerWeb.IsRequestRunningOnServer = true;

    EvolveFlockerResultSharedDataObject evolveResponse = null;

    int evolutionId = byQuest ? DIContainer.Player.Data.CurrentEvolutionProgressFlockerId : m_evolutionSlot.GetFlocker().Data.UniqueId;
    int cachedEvolutionBranch = byQuest ? DIContainer.Player.Data.CurrentEvolutionBranch : branch;

    // Looked up before the request so that the pre-evolution balancing is still at hand after
    // ApplyChangesOnPlayer changes the inventory.
    FlockerSharedGameData evolvingFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, evolutionId);

    if (!byQuest) {
      DIContainerWeb.LogicLayer.EvolveFlockerInstantly(evolutionId, branch, byPremium, DIContainer.Player.SelectedFlockerList,  delegate (EvolveFlockerResultSharedDataObject _evolveResponse) {
        evolveResponse = _evolveResponse;
      });
    } else {
      DIContainerWeb.LogicLayer.EvolveFlocker(byPremium, DIContainer.Player.SelectedFlockerList, delegate (EvolveFlockerResultSharedDataObject _evolveResponse) {
        evolveResponse = _evolveResponse;
      });
    }


    // The callback assigns the response, and this loop polls once per frame; there is no timeout.
    while (evolveResponse == null) {
      yield return null;
    }

    // A server error ends the coroutine before any change reaches the player.
    if (!DIContainerWeb.GetAndHandleServerErrors(evolveResponse.ServerError)) {
      DIContainer.Logger.Error(GetType(), "ServerError while evolving flocker on server: " + evolveResponse.ServerError);
      DIContainerWeb.IsRequestRunningOnServer = false;
      yield break;
    }

    if (evolveResponse.Error == EvolveFlockerResult.None) {

      //NEW: do it here so that the animator code of the flocker evoltion ui can use the new data
      evolveResponse.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

      if (!byQuest) {
        SetEvolutionMaterials();
      }


      FlockerSharedGameData flockerResult = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, evolutionId);
      if (flockerResult == null) {
        DIContainer.Logger.Log(GetType(), "Missing flocker with id " + evolutionId + " which should be the evolved flocker!");
      }

      DebugLog.Error("cached evolution branch is " + cachedEvolutionBranch);

      //Prepare data
      FlockerBalancingData oldFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(evolvingFlocker.BalancingData.NameId);
      // The branch is one-based: branch 2 picks EvolvableFlockersList[1]. The evolved creature for
      // the evolution screen combines the new balancing with the old instance data.
      FlockerBalancingData newFlockerBalancing = DIContainerBalancing.FlockerBalancingDataProvider.GetBalancingData(oldFlockerBalancing.EvolvableFlockersList[cachedEvolutionBranch - 1]);
      FlockerGameData newFlocker = new FlockerGameData(newFlockerBalancing, evolvingFlocker.Data);

      MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerEvolutionUI>().SetData(evolvingFlocker, newFlocker);
      // The return-to-battle-prep request is passed on to the evolution screen and then reset on
      // the team manager.
      if (m_teamManager.m_ReturnToBattlePrep) {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerEvolutionUI>().SetReturnToBattlePrep();
      }

      if (byQuest) {
        // Only the quest path schedules the map reappearance once the evolution screen is gone.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().StartCoroutine(ShowMapUIAfterEvolution());
      }
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().SwitchUiState("FlockerEvolution", false, MenuAnimationTransition.None);
      m_teamManager.m_ReturnToBattlePrep = false;
    } else {
      // A non-None result only shows a generic toast (delay "6"); nothing is applied to the
      // player.
      UIRoot.ShowToast("Generic", new Dictionary<string, string>() { { "Header", DIContainer.GetLocaService().Tr("teammanager_toast_evolutionerror_header") }, { "Content",  DIContainer.GetLocaService().Tr("teammanager_toast_evolutionerror_desc") }, { "Delay", "6" } });
    }

    if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>() != null) {
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
    }
    DIContainerWeb.IsRequestRunningOnServer = false;
    // The hard and soft currency displays refresh on both the success path and the error-toast
    // path.
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay" + ".item_currency_hard");
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay" + ".item_currency_soft");
  }


  /// <summary>
  /// Follows the same guard and poll pattern as EvolveFlockerOnServer. Once the server-error check
  /// passes, the half-second menu-transition lock, the UI state removal and the spawn sequence run
  /// even when Error is not None.
  /// </summary>
  private IEnumerator StartEvolutionQuestOnServer(FlockerSharedGameData selectedEvolvableFlocker, int branch) {
    if (DIContainerWeb.IsRequestRunningOnServer) {
      yield break;
    }
    DIContainerWeb.IsRequestRunningOnServer = true;

    StartEvolveFlockerQuestSharedDataObject evolveResponse = null;


    DIContainerWeb.LogicLayer.StartEvolveFlockerQuest(selectedEvolvableFlocker, branch, delegate (StartEvolveFlockerQuestSharedDataObject _evolveResponse) {
        evolveResponse = _evolveResponse;
      });

    while (evolveResponse == null) {
      yield return null;
    }

    if (!DIContainerWeb.GetAndHandleServerErrors(evolveResponse.ServerError)) {
      DIContainer.Logger.Error(GetType(), "ServerError while starting evolution quest on server: " + evolveResponse.ServerError);
      DIContainerWeb.IsRequestRunningOnServer = false;
      yield break;
    }

    if (evolveResponse.Error == StartEvolveQuestError.None) {
      evolveResponse.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

      // Refreshes the counters after the response has been applied to the player.
      SetEvolutionMaterials();

    }

    DIContainerWeb.IsRequestRunningOnServer = false;

    // Blocks menu transitions for 0.5 seconds, then pops the top UI state and starts the evolution
    // quest spawn sequence.
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;

    yield return new WaitForSeconds(0.5f);
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;

    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState(false, MenuAnimationTransition.None);

    MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.StartEvolutionQuestSpawnSequence();
  }

  /// <summary>
  /// Uses the same "Icon_" + AssetBaseId sprite rule and int truncation as the evolution price, but
  /// the cost is the player's instant-evolve cost.
  /// </summary>
  private void SetEvolutionSkipPrice() {
    Requirement cost = DIContainer.Player.GetFlockerInstantEvolveCost(DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player);
    IInventoryItemBalancingData currencyBalancing = DIContainerBalancing.InventoryItemBalancingDataProvider.GetBalancingData(cost.NameId);
    m_skipEvolutionQuestPriceIcon.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_" + currencyBalancing.AssetBaseId) as Sprite;

    m_skipEvolutionQuestPrice.text = ((int)cost.Value).ToString();
  }

  /// <summary>
  /// Empties the slot and the results, so RenderPreviewFlocker only stops both previews. The
  /// selected index is left as it is; the next rebuild clamps it.
  /// </summary>
  public void CleanUp() {
    m_evolutionSlot.SetData(null);
    m_evolutionResultFlockers.Clear();
    RenderPreviewFlocker();
  }



  public void AbortEvolutionAndExecuteAction(Action followUp) {
    // followUp runs only when the abort succeeds; a failed abort, or one refused because a request
    // is busy, leaves it unrun.
    StartCoroutine(EvaluateEvolutionAbortionAndExecuteAction(followUp));
  }

  IEnumerator EvaluateEvolutionAbortionAndExecuteAction(Action followUp) {   
    CriticalCoroutineRunningState coroutineResponseState = CriticalCoroutineRunningState.Running;
    // Yielding the nested coroutine waits until it ends. It has reported its state through the
    // callback by then, so the check below sees the final value.
    yield return StartCoroutine(EvaluateAbortEvolution(delegate (CriticalCoroutineRunningState state) {
      coroutineResponseState = state;
    }));

    if (followUp != null && coroutineResponseState == CriticalCoroutineRunningState.Succesfull) {
      followUp();
    }
  }




  /// <summary>
  /// On confirmation, aborts the running evolution and then puts newEvolutionSlotFlocker in the
  /// slot; the default null clears the slot. Declining does nothing, since no action is passed for
  /// "no".
  /// </summary>
  public void AbortEvolutionIfConfirmed(FlockerSharedGameData flocker, FlockerSharedGameData newEvolutionSlotFlocker = null) {
    Dictionary<string, string> replaceValues = new Dictionary<string, string>();
    replaceValues.Add("{flocker}", flocker.CharacterLocalizedName);

    Chimera.UI.UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_abortevolution_header"), DIContainer.GetLocaService().Tr("common_warning_confirmation_abortevolution_label", replaceValues), delegate { //yes
      StartCoroutine(EvaluateAbortAndSetFlocker(newEvolutionSlotFlocker));
      }, null, false);
  }

  IEnumerator EvaluateAbortAndSetFlocker(FlockerSharedGameData flocker) {
    CriticalCoroutineRunningState coroutineResponseState = CriticalCoroutineRunningState.Running;
    yield return StartCoroutine(EvaluateAbortEvolution(delegate (CriticalCoroutineRunningState state) {
      coroutineResponseState = state;
    }));
    // The slot changes only after a successful server abort, so a failed abort leaves the panel as
    // it was.
    if (coroutineResponseState == CriticalCoroutineRunningState.Succesfull) {
      SetEvolutionSlot(flocker);
    }
  }

  public FlockerSharedGameData GetEvolutionSlotFlocker() {
    return m_evolutionSlot.GetFlocker();
  }

  /// <summary>
  /// Invokes the callback exactly once on every path: Failed at once when another request is
  /// running, and otherwise Succesfull or Failed depending on the server error. Here the shared
  /// flag is cleared right after the response arrives, before the error is handled.
  /// </summary>
  IEnumerator EvaluateAbortEvolution(Action<CriticalCoroutineRunningState> callback) {
    if (DIContainerWeb.IsRequestRunningOnServer) {
      callback(CriticalCoroutineRunningState.Failed);
      yield break;
    }
    DIContainerWeb.IsRequestRunningOnServer = true;

    EvolveFlockerResultSharedDataObject evolveFlockerResultSharedDataObject = null;

    DIContainerWeb.LogicLayer.AbortFlockerEvolveQuest(delegate (EvolveFlockerResultSharedDataObject evolveResponse) {
      evolveFlockerResultSharedDataObject = evolveResponse;
    });

    while (evolveFlockerResultSharedDataObject == null) {
      yield return null;
    }
    DIContainerWeb.IsRequestRunningOnServer = false;
    bool success = DIContainerWeb.GetAndHandleServerErrors(evolveFlockerResultSharedDataObject.ServerError);

    if (success) {
      evolveFlockerResultSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
      callback(CriticalCoroutineRunningState.Succesfull);
    } else {
      DIContainer.Logger.Error(GetType(), ("ServerError while aborting evolution quest: " + (evolveFlockerResultSharedDataObject.ServerError)) + "; unable to apply changes to player.");
      callback(CriticalCoroutineRunningState.Failed);
    }
  }

  /// <summary>
  /// Waits twice: first until the map UI goes inactive while the evolution screen covers it, then
  /// until it becomes active again. If the map is already inactive, the first loop ends
  /// immediately.
  /// </summary>
  private IEnumerator ShowMapUIAfterEvolution() {

    MapUI mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();

    

    //wait for flocker evoltion UI to end
    while (mapUI.gameObject.activeInHierarchy) {
      yield return null;
    }

    //wait for map class to load
    while (!mapUI.gameObject.activeInHierarchy) {
      yield return null;
    }

    Animator anim = mapUI.GetComponent<Animator>();

    // Without an Animator, the map is only switched to shown. With one, the shortcut, news and
    // navigation calls wait until the "Visibility" layer reaches its "Visible" state.
    if (anim == null) {
      mapUI.SetMapUIShowState(true);
    } else {
      anim.SetTrigger("Show");
      while (anim != null && !anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Visible")) {
        yield return null;
      }
      mapUI.SetGachaShortCut(true);
      mapUI.UpdateNewsButton();
      mapUI.StartCoroutine(mapUI.HideNavigationButton(false));
    }
  }

  internal void HighlightEvolutionSlot(int slot) {
    // Any value of 0 or more highlights the slot; the -1 from IsCursorOverEvolutionSlot removes
    // the highlight.
    m_evolutionSlot.SetHighlight(slot >= 0);
  }

  /// <summary>
  /// Looks the slot's creature up again by UniqueId in the current inventory. If it is gone, the
  /// slot is cleared through SetEvolutionSlot(null), which also runs the null path of
  /// CheckIfFlockerIsEvolveable and asks to abort a running evolution.
  /// </summary>
  internal void CheckTargetSlot() {

    FlockerSharedGameData evolutionTarget = m_evolutionSlot.GetFlocker();

    if (evolutionTarget == null) {
      return;
    }

    int id = m_evolutionSlot.GetFlocker().Data.UniqueId;

    FlockerSharedGameData targetFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, id);

    if (targetFlocker == null) {
      Debug.LogError("Flcoker is sold");
      SetEvolutionSlot(null);
    }

  }
}
