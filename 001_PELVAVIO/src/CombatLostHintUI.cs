/*
 * Shows the screen after a lost combat: it decides whether the fight can be retried, picks one
 * hint to show with an optional action button and a presenter model, and handles the retry, map
 * and checkout buttons. SetData is the entry point. It resets input, sets the "CombatRetryable"
 * animator flag from the current mission type, and runs hint selection. Selection tries the
 * hotspot's override hint first, then Dynamic hints, then Generic hints. CheckHintCondition fills
 * m_hintReplacementTags while each hint is tested, and SetDisplayedHint reads those tags back for
 * the chosen hint. m_inputDisabled makes every button handler act at most once until SetData runs
 * again.
 */
using Chimera.Library.Components.DotNet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using Chimera.UI;
using Chimera.PiggyMonetizationPlus;

public class CombatLostHintUI : MonoBehaviour
{
	[SerializeField]
	private Animator m_animator;

	[SerializeField]
	private UIChild m_uiChild;

	[Header("Hints")]
	[SerializeField]
	private TextMeshProUGUI m_hintLabel;

	[SerializeField]
	private IconPlacementHandler m_hintIcon;

	[SerializeField]
	private RawImage m_hintPresenterImage;

	/// <summary>
	/// Set by the retry and checkout handlers to ignore later clicks, and cleared only by SetData.
	/// </summary>
	private bool m_inputDisabled;

	/// <summary>
	/// Localization replacement tags per hint NameId, written by CheckHintCondition when trackTags
	/// is true and cleared at the end of SetHint. SetDisplayedHint indexes it directly, so the
	/// shown hint must have been checked with tag tracking first.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> m_hintReplacementTags = new Dictionary<string, Dictionary<string, string>>();

	/// <summary>
	/// Action of the currently shown hint, read by OnCheckoutClicked; it is None when no hint could
	/// be selected.
	/// </summary>
	private HintActionType m_hintActionType;

	public Animator Animator
	{
		get
		{
			return m_animator;
		}
	}

	/// <summary>
	/// Resets the click guard before anything else, so a reused instance accepts input again.
	/// </summary>
	public void SetData()
	{
		m_inputDisabled = false;
		SetRetryAccess();
		SetHint();
	}

	public void OnMapButtonClicked()
	{
		LeaveCombat(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().LoadMap);
	}

	/// <summary>
	/// Records the battle as "Lost" in analytics, gives the tutorial a chance to show its
	/// "LostBattle" guide, and clears the UI root's base state. It removes the current UI state
	/// before it runs leaveAction, so the caller's navigation starts after this screen is gone.
	/// ignoreUITransition skips the removal animation; the checkout path uses this before going to
	/// town.
	/// </summary>
	private void LeaveCombat(Action leaveAction, bool ignoreUITransition = false)
	{
		CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		if (coreGamePlay != null)
		{
			DIContainerWeb.AnalyticsHelper.TrackBattleEndAnalytics(DIContainer.Player, coreGamePlay.GetStartCombatSharedDataObject(), "Lost", coreGamePlay.AutoBattleActive, null);
		}
		DIContainer.TutorialMgr.ShowTutorialGuideIfNecessaryInstant("LostBattle");
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot != null)
		{
			uiRoot.BaseRootState = string.Empty;
			if (!ignoreUITransition)
			{
				uiRoot.RemoveUiState();
			}
			else
			{
				uiRoot.RemoveUiStateWithoutTransition();
			}
		}
		// leaveAction may be null when the caller handles navigation itself, as OnCheckoutClicked
		// does.
		if (leaveAction != null)
		{
			leaveAction();
		}
	}

	/// <summary>
	/// Retry is offered only for Story missions. With no gameplay object or no hotspot data for the
	/// mission id, the flag is false.
	/// </summary>
	private void SetRetryAccess()
	{
		if (!(Animator == null))
		{
			CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
			if (coreGamePlay == null)
			{
				Animator.SetBool("CombatRetryable", false);
				return;
			}
			ScoutTargetHotspotBalancingData hotspot = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(coreGamePlay.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
			Animator.SetBool("CombatRetryable", hotspot != null && hotspot.MissionType == MissionTemplateType.Story);
		}
	}

	public void OnRetryButtonClicked()
	{
		if (!m_inputDisabled)
		{
			// The flag is set before the loader lookup, so a failed lookup also blocks further
			// retry clicks until SetData runs again.
			m_inputDisabled = true;
			ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
			if (contentLoader == null)
			{
				DIContainer.Logger.Error(GetType(), "Unable to retry combat because no ContentLoader was found!");
			}
			else
			{
				// The coroutine runs on the ContentLoader rather than on this component, so its
				// lifetime follows the loader and not this UI, which is torn down during the
				// reload.
				contentLoader.StartCoroutine(ReloadCurrentCombat(contentLoader));
			}
		}
	}

	/// <summary>
	/// Rebuilds the same fight by chaining three steps: switch to the Loading game state, unload
	/// the current combat, then start combat again with the stored mission id, hotspot to remove,
	/// difficulty and the player's current team selection.
	/// </summary>
	private IEnumerator ReloadCurrentCombat(ContentLoader loader)
	{
		CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		if (core == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to retry combat because no CoreGamePlayBase was found!");
			yield break;
		}
		ScoutTargetHotspotBalancingData hotspot = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(core.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
		// Unlike SetRetryAccess, a missing hotspot does not block the retry here; only a hotspot
		// of a different mission type does.
		if (hotspot != null && hotspot.MissionType != MissionTemplateType.Story)
		{
			DIContainer.Logger.Error(GetType(), "Unable to retry combat because the hotspot was not of mission type 'Story'!");
			yield break;
		}
		LoadingChain loadingChain = loader.m_LoadingChain;
		// The combat start is wrapped in a lambda, so its arguments are read only when that chain
		// step runs, after the unload.
		yield return loader.StartCoroutine(loadingChain.AddSynchronous(MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToGameState(GameState.Loading)).AddSynchronous(loadingChain.UnloadCombat(true)).AddChain(() => MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().m_GameStateNavigation.GoToCombat(core.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId, core.m_persistentCombatContainer.CombatStartSharedDataObject.HotspotIdToRemove, core.m_persistentCombatContainer.CombatStartSharedDataObject.DifficultyLevel, DIContainer.Player.SelectedFlockerList, null, loadingChain, string.Empty, null)).Execute());
	}

	/// <summary>
	/// Picks one offer at random from the "shop_supertrainer_lookup" shop and returns its AssetId
	/// as the presenter id, or an empty string when no offers come back.
	/// </summary>
	private string SelectHintPresenter()
	{
		List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_supertrainer_lookup", true);
		if (shopOffers != null && shopOffers.Count > 0)
		{
			return shopOffers[UnityEngine.Random.Range(0, shopOffers.Count)].AssetId;
		}
		return string.Empty;
	}

	/// <summary>
	/// Looks the presenter id up first as a flocker, then as a pig, and renders the "_UI" variant
	/// of its asset into the raw image under the "HintPresenter" key. If the id matches neither,
	/// RenderContent is still called, with an empty content list.
	/// </summary>
	private void SetHintPresenter(string presenterId)
	{
		if (!(m_uiChild == null) && !(m_hintPresenterImage == null) && !string.IsNullOrEmpty(presenterId))
		{
			List<ContentNameAndModelPair> presenterContent = new List<ContentNameAndModelPair>();
			PigBalancingData pigBalancingData = null;
			FlockerBalancingData flockerBalancingData;
			if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(presenterId, out flockerBalancingData))
			{
				FlockerSharedGameData flockerSharedGameData = new FlockerSharedGameData(presenterId, DIContainerBalancing.FlockerBalancingDataProvider);
				if (flockerSharedGameData == null)
				{
					DIContainer.Logger.Error("Unable to create FlockerSharedGameData for specified story presenter " + presenterId + "!");
					return;
				}
				presenterContent.Add(new ContentNameAndModelPair(flockerSharedGameData.BalancingData.AssetBaseId + "_UI", flockerSharedGameData));
			}
			else if (DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(presenterId, out pigBalancingData))
			{
				// The pig model is built from a throwaway combat participant that carries only its
				// NameId, because it is just shown and not used in a fight.
				PigGameData pigGameData = new PigGameData(pigBalancingData, new CombatParticipantSharedDataObject
				{
					NameId = pigBalancingData.NameId
				}, 0, 1);
				if (pigGameData == null)
				{
					DIContainer.Logger.Error("Unable to create PigGameData for specified story presenter " + presenterId + "!");
					return;
				}
				presenterContent.Add(new ContentNameAndModelPair(pigGameData.BalancingData.CharacterAssetId + "_UI", pigGameData));
			}
			m_uiChild.m_RenderTextureManager.RenderContent("HintPresenter", presenterContent, m_hintPresenterImage);
		}
	}

	/// <summary>
	/// Chooses and displays one hint. For OncePerSession hints it then appends the hint name to the
	/// persisted "Hint_OncePerSession" list, so CheckHintCondition rejects that hint on later
	/// calls.
	/// </summary>
	private void SetHint()
	{
		HintBalancingData hintBalancingData = SelectHint();
		if (hintBalancingData == null)
		{
			DIContainer.Logger.Error(GetType(), "No valid hint found, unable to display any!");
			m_hintActionType = HintActionType.None;
			return;
		}
		m_hintActionType = hintBalancingData.ActionType;
		SetDisplayedHint(hintBalancingData);
		if (hintBalancingData.Condition == HintCondition.OncePerSession)
		{
			string shownHints = DIContainer.PersistantKeyValueStorage.GetString("Hint_OncePerSession", string.Empty);
			// Names are stored ';'-terminated; for example, after "hint_a" and then "hint_b" the
			// stored value is "hint_a;hint_b;".
			shownHints = shownHints + hintBalancingData.NameId + ";";
			DIContainer.PersistantKeyValueStorage.SetString("Hint_OncePerSession", shownHints);
		}
		// Clearing happens only after display, because SetDisplayedHint reads the tags that
		// selection collected.
		m_hintReplacementTags.Clear();
	}

	/// <summary>
	/// The label text is localized with the tags gathered for this hint. The icon is hidden when
	/// its sprite cannot be loaded and left untouched when the hint has no icon id. The
	/// "CheckoutOption" animator flag shows the action button whenever the hint has an action.
	/// </summary>
	private void SetDisplayedHint(HintBalancingData hint)
	{
		if (m_hintLabel != null)
		{
			m_hintLabel.text = DIContainer.GetLocaService().Tr(hint.LocaId, m_hintReplacementTags[hint.NameId]);
		}
		if (m_hintIcon != null && !string.IsNullOrEmpty(hint.IconAssetId))
		{
			Sprite sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_hintIcon.GetIconNameAdjustments(hint.IconAssetId)) as Sprite;
			m_hintIcon.gameObject.SetActive(sprite != null);
			if (sprite != null)
			{
				m_hintIcon.SetIcon(sprite);
			}
		}
		if (Animator != null)
		{
			Animator.SetBool("CheckoutOption", hint.ActionType != HintActionType.None);
		}
		SetHintPresenter(SelectHintPresenter());
	}

	/// <summary>
	/// Selection order is the hotspot's OverrideHint if its requirements and condition pass, then
	/// the best Dynamic hint, then the best Generic hint. It returns null only when every stage
	/// finds nothing.
	/// </summary>
	private HintBalancingData SelectHint()
	{
		HintBalancingData hintBalancingData = null;
		CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
		if (coreGamePlay != null)
		{
			ScoutTargetHotspotBalancingData hotspot = DIContainerBalancing.ScoutTargetHotspotBalancingDataProvider.GetBalancingData(coreGamePlay.m_persistentCombatContainer.CombatStartSharedDataObject.MissionBalancingId);
			if (hotspot != null && !string.IsNullOrEmpty(hotspot.OverrideHint))
			{
				hintBalancingData = DIContainerBalancing.HintBalancingDataProvider.GetBalancingData(hotspot.OverrideHint);
				if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, hintBalancingData.DisplayRequirements) && CheckHintCondition(hintBalancingData, true))
				{
					return hintBalancingData;
				}
			}
		}
		List<HintBalancingData> hints = BalancingHelper.GetBalancingDatasOfType(DIContainerBalancing.HintBalancingDataProvider, HintType.Dynamic, DIContainer.Logger);
		hintBalancingData = GetPrioritizedDisplayableHint(hints, true);
		if (hintBalancingData != null)
		{
			return hintBalancingData;
		}
		hints = BalancingHelper.GetBalancingDatasOfType(DIContainerBalancing.HintBalancingDataProvider, HintType.Generic, DIContainer.Logger);
		return GetPrioritizedDisplayableHint(hints, true);
	}

	/// <summary>
	/// Sorts ascending, so a lower Priority value wins. It collects every displayable hint at the
	/// first priority level that has one and returns one of them at random. For example, with
	/// priorities 1, 1 and 3: if either 1 passes, the 3 is never tested; if neither 1 passes, the 3
	/// becomes the only candidate.
	/// </summary>
	private HintBalancingData GetPrioritizedDisplayableHint(List<HintBalancingData> hints, bool trackTags)
	{
		if (hints == null || hints.Count <= 0)
		{
			return null;
		}
		// The sort is done in place on the list passed in.
		hints.Sort((HintBalancingData hint1, HintBalancingData hint2) => hint1.Priority.CompareTo(hint2.Priority));
		int bestPriority = int.MinValue;
		List<HintBalancingData> candidates = new List<HintBalancingData>();
		foreach (HintBalancingData hint in hints)
		{
			// Stops at the first hint past the winning priority level. Because of the
			// candidates.Count check, levels with no passing hints are skipped rather than ending
			// the search.
			if (candidates.Count > 0 && hint.Priority > bestPriority)
			{
				break;
			}
			if (DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, hint.DisplayRequirements) && CheckHintCondition(hint, trackTags))
			{
				bestPriority = hint.Priority;
				candidates.Add(hint);
			}
		}
		if (candidates.Count <= 0)
		{
			return null;
		}
		return candidates[UnityEngine.Random.Range(0, candidates.Count)];
	}

	/// <summary>
	/// Evaluates the hint's condition and, with trackTags, records the placeholder values its text
	/// needs (flocker name, color, region name). The record is stored even when the condition
	/// fails, and conditions that add no tags get an empty dictionary.
	/// </summary>
	private bool CheckHintCondition(HintBalancingData hint, bool trackTags = false)
	{
		bool result = false;
		Dictionary<string, string> replacementTags = null;
		if (trackTags)
		{
			replacementTags = new Dictionary<string, string>();
		}
		switch (hint.Condition)
		{
		case HintCondition.None:
			result = true;
			break;
		case HintCondition.OncePerSession:
			// The leading ';' gives the first stored name a separator too, so only whole names
			// match. ";hint_a;hint_b;" contains ";hint_b;", but a name such as "b" would not match
			// inside "hint_b".
			result = !(";" + DIContainer.PersistantKeyValueStorage.GetString("Hint_OncePerSession", string.Empty)).Contains(";" + hint.NameId + ";");
			break;
		case HintCondition.FreeGachaAvailable:
			result = IsFreeGachaAvailable();
			break;
		case HintCondition.CanBuyGacha:
			result = IsGachaBuyable();
			break;
		case HintCondition.CanJoinClan:
			result = (DIContainer.Player.IsClanFeatureUnlocked(DIContainerLogic.InventoryService) && !DIContainer.Player.SocialEnvironment.IsInClan());
			break;
		case HintCondition.CanActivateClanPerk:
			result = CanActivateClanPerk();
			break;
		case HintCondition.BirdLevelUp:
		{
			// Only ordinary levels are checked here; the prestige flag is false.
			result = CanLevelUpBirdInTeam(false);
			break;
		}
		case HintCondition.BirdEvolveNoMaterial:
		case HintCondition.BirdEvolve:
		{
			// BirdEvolve also requires that the player can pay the evolution cost;
			// BirdEvolveNoMaterial ignores the price.
			FlockerSharedGameData evolvableFlocker = CanEvolveBird(hint.Condition == HintCondition.BirdEvolve);
			result = (evolvableFlocker != null);
			if (result && replacementTags != null)
			{
				replacementTags.Add("{flocker_name}", DIContainer.GetLocaService().Tr(evolvableFlocker.BalancingData.LocaBaseId + "_name"));
			}
			break;
		}
		case HintCondition.SingleColorTeam:
		{
			string colorName = HasSingleTeamColor();
			result = !string.IsNullOrEmpty(colorName);
			if (result && replacementTags != null)
			{
				replacementTags.Add("{color}", DIContainer.GetLocaService().Tr("flocker_colour_" + colorName.ToLower() + "_label"));
			}
			break;
		}
		case HintCondition.NoRegionBirdInTeam:
		{
			// A non-null result means the player's current region has a color and no team bird has
			// that color.
			RegionBalancingData regionBalancingData = HasRegionBirdInTeam();
			result = (regionBalancingData != null);
			if (result && replacementTags != null)
			{
				replacementTags.Add("{color}", DIContainer.GetLocaService().Tr("flocker_colour_" + regionBalancingData.Color.ToString().ToLower() + "_label"));
				replacementTags.Add("{region_name}", DIContainer.GetLocaService().Tr(regionBalancingData.LocaId + "_name"));
			}
			break;
		}
		default:
			result = false;
			break;
		}
		if (trackTags)
		{
			m_hintReplacementTags[hint.NameId] = replacementTags;
		}
		return result;
	}

	/// <summary>
	/// True if some gacha offer the player can currently buy has a buy requirement other than
	/// paying soft or hard currency.
	/// </summary>
	private bool IsFreeGachaAvailable()
	{
		List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);
		foreach (OfferBalancingData offer in shopOffers)
		{
			if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements))
			{
				continue;
			}
			foreach (Requirement requirement in offer.BuyRequirements)
			{
				// A buy requirement that pays neither soft nor hard currency (PayItem of that item)
				// marks the offer as free. Offers in slot 4 count only while the gacha reward video
				// reports "Ready".
				if (requirement.RequirementType != RequirementType.PayItem || (requirement.NameId != "item_currency_soft" && requirement.NameId != "item_currency_hard"))
				{
					if (offer.SlotId == 4)
					{
						AdEntity adEntity;
						if (!DIContainerHatch.HatchAdsManager.TryGetAdState("RewardVideo.Gacha", out adEntity) || !adEntity.status.EqualsIgnoreCase("Ready"))
						{
							continue;
						}
					}
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True if some gacha offer the player can currently buy is paid with soft or hard currency.
	/// </summary>
	private bool IsGachaBuyable()
	{
		List<OfferBalancingData> shopOffers = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);
		foreach (OfferBalancingData offer in shopOffers)
		{
			if (!DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements))
			{
				continue;
			}
			foreach (Requirement requirement in offer.BuyRequirements)
			{
				if (requirement.RequirementType == RequirementType.PayItem && (requirement.NameId == "item_currency_soft" || requirement.NameId == "item_currency_hard"))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when the player is in a clan with at least one perk that is not active and whose
	/// "offer_"+item offer the player can currently buy. A perk's active state is looked up under
	/// its item name with "item" replaced by "timer".
	/// </summary>
	private bool CanActivateClanPerk()
	{
		if (!DIContainer.Player.SocialEnvironment.IsInClan())
		{
			return false;
		}
		List<IInventoryItemSharedGameData> perkItems = ((DIContainer.Player.SocialEnvironment.CurrentClan == null) ? null : DIContainer.Player.SocialEnvironment.CurrentClan.PerkItems);
		if (perkItems == null || perkItems.Count < 1)
		{
			return false;
		}
		// Iterates backwards so RemoveAt does not shift entries not yet visited; active perks drop
		// out of the list.
		for (int i = perkItems.Count - 1; i >= 0; i--)
		{
			float currentValue = 0f;
			if (DIContainer.Player.SocialEnvironment.CurrentClan.IsPerkActive(perkItems[i].ItemBalancing.NameId.Replace("item", "timer"), out currentValue, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainerLogic.InventoryService))
			{
				perkItems.RemoveAt(i);
			}
		}
		if (perkItems.Count <= 0)
		{
			return false;
		}
		foreach (IInventoryItemSharedGameData perkItem in perkItems)
		{
			OfferBalancingData offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("offer_" + perkItem.ItemBalancing.NameId);
			if (offer != null && DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, offer.BuyRequirements))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Reports whether some team bird below max level could gain a level now. The player must
	/// afford the next level's FuseGoldCost in soft currency, and one unselected inventory flocker
	/// used as fodder must give enough experience. With prestige, the prestige progression for the
	/// bird's rarity stars is used instead of its normal progression type.
	/// </summary>
	private bool CanLevelUpBirdInTeam(bool prestige)
	{
		Dictionary<FlockerSharedGameData, LevelProgressionBalancingData> nextLevels = new Dictionary<FlockerSharedGameData, LevelProgressionBalancingData>();
		List<FlockerSharedGameData> affordableFlockers = new List<FlockerSharedGameData>();
		foreach (int selectedFlocker in DIContainer.Player.SelectedFlockerList)
		{
			FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, selectedFlocker);
			if (flocker != null && !flocker.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider))
			{
				LevelProgressionBalancingData nextLevel = (prestige ? BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, "ProgressionTypePrestige" + flocker.BalancingData.RarityStars, flocker.Data.PrestigeLevel + 1, DIContainer.Logger) : BalancingHelper.GetBalancingDataWithProgressTypeAndLevel(DIContainerBalancing.LevelProgressionBalancingDataProvider, flocker.BalancingData.ProgressionType, flocker.Data.Level + 1, DIContainer.Logger));
				Requirement requirement = new Requirement
				{
					NameId = "item_currency_soft",
					RequirementType = RequirementType.PayItem,
					Value = nextLevel.FuseGoldCost
				};
				if (DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, requirement))
				{
					affordableFlockers.Add(flocker);
					nextLevels.Add(flocker, nextLevel);
				}
			}
		}
		// Fodder excludes team members and prestige crystals. A crystal is never tested as fodder
		// for a shiny target.
		foreach (FlockerSharedGameData fodder in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
		{
			if (DIContainer.Player.SelectedFlockerList.Contains(fodder.Data.UniqueId) || fodder.IsCrystalOfType("Prestige", DIContainerBalancing.CombatSkillBalancingDataProvider))
			{
				continue;
			}
			foreach (FlockerSharedGameData target in affordableFlockers)
			{
				if (!fodder.IsCrystal(DIContainerLogic.RequirementService) || !target.IsShiny(ShinyType.Any))
				{
					FlockerFuseValuesBalancingData fuseValues = fodder.GetFuseValues(DIContainerBalancing.FlockerFuseValuesBalancingDataProvider);
					List<AppliedPerkInfo> usedPerks = new List<AppliedPerkInfo>();
					// Gain is the player's XP modifier, with a bonus input for shiny-exp fodder
					// and for matching bird type, times the fodder's fuse value, rounded. For
					// example, experience 80 plus a gain of 25 reaches a 100-point level.
					int gainedXp = (int)Mathf.Round(DIContainer.Player.GetFlockerXpModifier(DIContainerLogic.RequirementService, DIContainerBalancing.PerkBalancingDataProvider, ref usedPerks, DIContainerBalancing.GlobalGamePlayValuesProvider, fodder.Data.IsShinyExp, fodder.BalancingData.BirdType == target.BalancingData.BirdType) * (prestige ? fuseValues.PrestigeFuseValue : fuseValues.FuseValue));
					if (target.Experience + gainedXp >= (float)nextLevels[target].PointsForLevel)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Finds flockers that are evolvable, at their current max level but not at the highest level
	/// overall, and optionally affordable.
	/// </summary>
	private FlockerSharedGameData CanEvolveBird(bool checkPrice)
	{
		List<FlockerSharedGameData> candidates = new List<FlockerSharedGameData>();
		Dictionary<FlockerSharedGameData, float> power = new Dictionary<FlockerSharedGameData, float>();
		foreach (FlockerSharedGameData item in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
		{
			if (!item.IsFlockerEvolvable(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger) || !item.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) || item.IsFlockerHighestLevel(DIContainerBalancing.GlobalGamePlayValuesProvider))
			{
				continue;
			}
			if (checkPrice)
			{
				Requirement evolutionCost = item.GetEvolutionCost(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger);
				if (!DIContainerLogic.RequirementService.CheckRequirement(DIContainer.Player, evolutionCost))
				{
					continue;
				}
			}
			candidates.Add(item);
			power.Add(item, item.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider));
		}
		if (candidates.Count > 0)
		{
			// OrderBy on a bool puts false first, so birds outside the team are preferred, then
			// the lowest power value. The first of that order is returned.
			return candidates.OrderBy((FlockerSharedGameData flocker) => DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId)).ThenBy((FlockerSharedGameData flocker) => power[flocker]).First();
		}
		return null;
	}

	/// <summary>
	/// Returns the BirdType shared by all resolvable team flockers, compared without case. It
	/// returns empty when two differ or when no flocker resolves; for example, Red, red, Red gives
	/// "Red", while Red, Blue gives "".
	/// </summary>
	private string HasSingleTeamColor()
	{
		string color = string.Empty;
		foreach (int selectedFlocker in DIContainer.Player.SelectedFlockerList)
		{
			FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, selectedFlocker);
			if (flocker == null)
			{
				continue;
			}
			if (string.IsNullOrEmpty(color))
			{
				color = flocker.BalancingData.BirdType;
			}
			else if (!color.EqualsIgnoreCase(flocker.BalancingData.BirdType))
			{
				return string.Empty;
			}
		}
		return color;
	}

	/// <summary>
	/// Finds the region matching the player's RegionIndex. It returns that region only if it has a
	/// color and no team flocker's BirdType equals that color name.
	/// </summary>
	private RegionBalancingData HasRegionBirdInTeam()
	{
		RegionBalancingData regionData = null;
		foreach (RegionBalancingData item in DIContainerBalancing.RegionBalancingDataProvider.GetBalancingDataList())
		{
			if (item.RegionIndex == DIContainer.Player.RegionIndex)
			{
				regionData = item;
				break;
			}
		}
		if (regionData == null || regionData.Color == RegionColor.None)
		{
			return null;
		}
		string color = regionData.Color.ToString().ToLower();
		foreach (int selectedFlocker in DIContainer.Player.SelectedFlockerList)
		{
			FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, selectedFlocker);
			if (flocker != null && flocker.BalancingData.BirdType.EqualsIgnoreCase(color))
			{
				return null;
			}
		}
		return regionData;
	}

	/// <summary>
	/// Wraps text in a TextMeshPro color tag built from the named color reference as hex. It
	/// returns the text unchanged if the name is unknown.
	/// </summary>
	private string GetColorEncasedText(string text, string colorName)
	{
		ColorData value = null;
		if (!ColorReferencesAccessor.m_ColorReferences.TryGetData(colorName, out value))
		{
			return text;
		}
		// Each channel is cast straight to int, so the hex digits come from the float component
		// values as they are.
		string arg = $"#{(int)value.m_Color.r:X2}{(int)value.m_Color.g:X2}{(int)value.m_Color.b:X2}";
		return string.Concat("<color=", arg, ">", text, "</color>");
	}

	/// <summary>
	/// Town-bound actions leave combat without a transition and then let the town state run the
	/// hint's action once it is available. GoToMap reuses the map button path. Any other action
	/// type, including None, does nothing, but input is still disabled afterwards.
	/// </summary>
	public void OnCheckoutClicked()
	{
		if (m_inputDisabled)
		{
			return;
		}
		ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
		if (contentLoader == null)
		{
			DIContainer.Logger.Error(GetType(), "Unable to execute checkout action " + m_hintActionType + " because no ContentLoader could be found!");
			return;
		}
		switch (m_hintActionType)
		{
		case HintActionType.GoToGacha:
		case HintActionType.GoToTeam:
		case HintActionType.GoToClan:
		case HintActionType.GoToEvolution:
		case HintActionType.GoToFusion:
			LeaveCombat(null, true);
			contentLoader.GoToTownFromCombat(delegate
			{
				CoreTownState townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
				if (townState != null)
				{
					// m_hintActionType is read when the town callback runs, not when the click
					// happens.
					townState.ExecuteHintActionByType(m_hintActionType);
				}
			});
			break;
		case HintActionType.GoToMap:
			OnMapButtonClicked();
			break;
		}
		m_inputDisabled = true;
	}
}
