/*
 * Drives a debug panel. Each frame, while its label is assigned and the panel is visible, Update
 * shows the player's campaign chapter, step and story progress, plus the map animation state that
 * matches them. Public methods, called from buttons, send server requests for shop purchases,
 * scout upgrades, quest confirmation, flocker evolution, task rewards, friend invites and story
 * quest skipping. The Evaluate coroutines set DIContainerWeb.IsRequestRunningOnServer while their
 * request is pending and poll every frame until the callback delivers a result. They then check
 * server and request errors, apply the result to DIContainer.Player and refresh the currency
 * displays. A call made while the flag is set is dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Chimera.UI;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Quests;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;


public class DebugShop : MonoBehaviour
{
	/// <summary>
	/// SkipAllTasksOfQuest compares this against the integer value of a skip requirement's
	/// RequirementType. Only requirements that match it and also name the hard currency item are
	/// summed.
	/// </summary>
	private const int HardCurrencyRequirementType = 501;

	/// <summary>
	/// Optional. When it is assigned and its alpha is 0 or lower, Update leaves both labels
	/// unchanged.
	/// </summary>
	public CanvasGroup m_parentCanvasGroup = null;

	/// <summary>
	/// Update only does any work when this label is assigned. It receives the chapter, step and
	/// story values.
	/// </summary>
	public TextMeshProUGUI m_progressLabel = null;
	/// <summary>
	/// Receives the IslandStateId of the state that FindCurrentPropState finds, or "None" when
	/// nothing matches.
	/// </summary>
	public TextMeshProUGUI m_mapAnimationProgressLabel = null;

	// Update is called once per frame
	public void Update()
	{
		// Without a loaded player there is no inventory to read.
		if (DIContainer.Player == null)
		{
			return;
		}

		// Unity's bool conversion also treats a destroyed label as absent.
		if (m_progressLabel)
		{
			if (m_parentCanvasGroup != null && m_parentCanvasGroup.alpha <= 0.0f)
			{
				return;
			}

			List<IInventoryItemSharedGameData> campaignProgress =
				DIContainer.Player.Inventory.Items[InventoryItemType.CampaignProgress];

			// The stored chapter item is zero-based, so adding 1 gives the displayed chapter. A
			// stored 0 shows chapter 1 and later reads regionMappingForChapter[0].
			int currentChapter = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter") + 1;
			int currentStep = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_step");

			List<int> regionMappingForChapter = new List<int>();
			// This balancing list maps a displayed chapter, by 1-based position, to a story region
			// id. The bool that TryGetIntList returns is ignored, so the null/empty check below is
			// what catches a failed lookup.
			DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList(
						"chapter_region_link", out regionMappingForChapter);

			if (regionMappingForChapter == null || regionMappingForChapter.Count == 0)
			{
				m_progressLabel.text = $"Cannot get chapter region link";
				return;
			}

			// Guards the index below. With 3 entries, chapter 4 would read index 3, which is out
			// of range, so the labels keep their old text.
			if (regionMappingForChapter.Count < currentChapter)
			{
				DebugLog.Error("Missing chapter region link");
				return;
			}

			var currentStoryRegionId = regionMappingForChapter[currentChapter - 1];

			// Story progress is stored per region, under an item id that ends with the region id.
			int currentStoryPassing =
				DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, $"item_story_step_chapter_{currentStoryRegionId}");

			string progressString = "chapter: " + currentChapter + "   step: " + currentStep + "   story: " + currentStoryPassing;
			m_progressLabel.text = progressString;

			// Get map animation balancing data
			MapAnimationBalancingData propState = FindCurrentPropState();
			m_mapAnimationProgressLabel.text = propState != null ? propState.IslandStateId : "None";
		}
	}


	/// <summary>
	/// Works out the same chapter and story values as Update. It returns the first map animation
	/// entry whose Start..Finish range contains them, in the provider's list order. It returns null
	/// when the chapter link is missing or too short, or when no entry matches.
	/// </summary>
	public MapAnimationBalancingData FindCurrentPropState()
	{
		IList<MapAnimationBalancingData> balancingDataForMapAnimationList
			= DIContainerBalancing.MapAnimationBalancingDataProvider.GetBalancingDataList();

		int displayedChapter = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter") + 1;

		List<int> regionMappingForChapter = new List<int>();
		DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("chapter_region_link", out regionMappingForChapter);

		if (regionMappingForChapter == null || regionMappingForChapter.Count == 0)
		{
			DebugLog.Error(GetType(), "Unable to get the chapter region link");

			return null;
		}

		// Unlike the same case in Update, this path returns without logging.
		if (displayedChapter > regionMappingForChapter.Count)
		{
			return null;
		}

		var currentStoryRegionId = regionMappingForChapter[displayedChapter - 1];
		int currentStoryPassing =
			DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_story_step_chapter_" + currentStoryRegionId);

		// Packs progress as a two-element [chapter, story] pair, the shape ProgressIsInRange
		// expects.
		var playerProgress = new List<int> { displayedChapter, currentStoryPassing };

		// The first match wins, so overlapping ranges resolve by list order.
		foreach (var state in balancingDataForMapAnimationList)
		{
			if (ProgressIsInRange(playerProgress, state.Start, state.Finish))
			{
				return state;
			}
		}

		return null;
	}

	// Returns true if progress is between requirementBegin and requirementEnd (both inclusive)
	bool ProgressIsInRange(List<int> progress, List<int> requirementBegin, List<int> requirementEnd)
	{
		if (progress == null || requirementBegin == null || requirementEnd == null)
		{
			return false;
		}

		// Anything other than a [chapter, step] pair counts as out of range.
		if (progress.Count != 2 || requirementBegin.Count != 2 || requirementEnd.Count != 2)
		{
			return false;
		}

		// Compares lexicographically: the chapter decides first, and the step only matters when
		// the chapter equals a bound's chapter. With begin [2,5] and end [3,1], [2,7] passes,
		// [2,4] fails the begin check, [3,2] fails the end check and [3,0] passes.
		if (progress[0] < requirementBegin[0] || progress[0] > requirementEnd[0])
		{
			return false;
		}

		if (progress[0] == requirementBegin[0] && progress[1] < requirementBegin[1])
		{
			return false;
		}

		if (progress[0] == requirementEnd[0] && progress[1] > requirementEnd[1])
		{
			return false;
		}

		return true;
	}

	public void LogGachaOffers()
	{
		return;
	}

	public void BuySocialGachaOffer()
	{
		// The three gacha buttons pick offers by position 0, 1 and 2 in the list returned for
		// shop_gacha, so they depend on that list's order and length. They report to OnOfferBought
		// and do not touch IsRequestRunningOnServer.
		List<OfferBalancingData> _shopData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);

		DIContainerWeb.LogicLayer.BuyOfferFromShop(_shopData[0].NameId, OnOfferBought);
	}

	public void BuyPremiumGachaOffer()
	{
		List<OfferBalancingData> _shopData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);

		DIContainerWeb.LogicLayer.BuyOfferFromShop(_shopData[1].NameId, OnOfferBought);
	}

	public void BuyMultipleGachaOffer()
	{
		List<OfferBalancingData> _shopData = DIContainerLogic.ShopService.GetShopOffers(DIContainer.Player, "shop_gacha", true);

		DIContainerWeb.LogicLayer.BuyOfferFromShop(_shopData[2].NameId, OnOfferBought);
	}

	/// <summary>
	/// Flips UIRoot.IsTaskSkipEnabled. It does nothing when the registry or the UIRoot is
	/// unavailable.
	/// </summary>
	public void ToggleSkipQuests()
	{
		if (MonoBehaviourRegistry.Instance == null)
		{
			return;
		}

		UIRoot _uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		
		if (_uiRoot != null)
		{
			_uiRoot.IsTaskSkipEnabled = !_uiRoot.IsTaskSkipEnabled;
			return;
		}
	}

	public void BuyIncrementLeague()
	{
		// Both shop buttons buy slot 0 of their shop through EvaluateBuyOfferOnServer.
		StartCoroutine(EvaluateBuyOfferOnServer("shop_league", 0));
	}

	public void BuyIncreaseScoutMaximumOffer()
	{
		StartCoroutine(EvaluateBuyOfferOnServer("shop_scout_upgrade", 0));
	}

	public void UpgradeScoutLevel()
	{
		StartCoroutine(EvaluateUpgradeScoutLevelOnServer());
	}

	private IEnumerator EvaluateUpgradeScoutLevelOnServer()
	{
		// Only one request runs at a time. A call made while another is pending is dropped, not
		// queued.
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;
		UpgradeScoutLevelSharedDataObject upgradeScoutLevelResult = null;

		// The callback only stores the result. The loop below yields one frame at a time until
		// that result is non-null, so if no non-null result arrives, the coroutine keeps waiting
		// with the flag still set.
		DIContainerWeb.LogicLayer.UpgradeScoutLevel((upgradeScoutLevelResult1) =>
		{
			upgradeScoutLevelResult = upgradeScoutLevelResult1;
		});

		while (upgradeScoutLevelResult == null)
		{
			yield return null;
		}

		// GetAndHandleServerErrors deals with server-level errors. On failure the flag is cleared
		// and nothing is applied to the player.
		bool success = DIContainerWeb.GetAndHandleServerErrors(upgradeScoutLevelResult.ServerError);
		if (!success)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		// Changes reach the local player only after the server reports success.
		upgradeScoutLevelResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		// The displays are refreshed after the changes are applied, so they read the updated
		// currency values.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	private IEnumerator EvaluateBuyOfferOnServer(string shopid, int slotId)
	{
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;
		BuyShopOfferSharedDataObject buyShopOfferResult = null;

		DIContainerWeb.LogicLayer.BuyOfferFromShopWithSpecificSlot(shopid, slotId, (buyShopOfferResult1) =>
		{
			buyShopOfferResult = buyShopOfferResult1;
		});

		while (buyShopOfferResult == null)
		{
			yield return null;
		}

		// Errors are checked at two levels: server errors first, then the offer-specific Error.
		// Each of the three listed offer errors logs a message and ends like a server failure. An
		// unlisted Error value throws.
		bool success = DIContainerWeb.GetAndHandleServerErrors(buyShopOfferResult.ServerError);
		if (success)
		{
			switch (buyShopOfferResult.Error)
			{
				case BuyShopOfferError.None:
					break;
				case BuyShopOfferError.BalancingMissing:
					DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
					success = false;
					break;
				case BuyShopOfferError.OfferNotShowable:
					DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
					success = false;
					break;
				case BuyShopOfferError.OfferNotBuyable:
					DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
					success = false;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		if (!success)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		buyShopOfferResult.ApplyChangesOnPlayer(DIContainer.Player,
				DIContainerLogic.InventoryService, DIContainer.TimingService,
				DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");
		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	public void ConfirmEvolutionQuest()
	{
		StartCoroutine(EvaluateConfirmEvolutionQuestOnServer());
	}

	private IEnumerator EvaluateConfirmEvolutionQuestOnServer()
	{
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;
		ConfirmAndRewardQuestSharedDataObject comfirmQuestResult = null;

		// Find an evolution questline
		QuestSharedGameData evoQuest = null;
		// Uses the first quest in QuestLog.Quests whose type is Evolution. If there is none, the
		// flag is cleared and no request is sent.
		foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
		{
			if (quest.BalancingData.QuestType == QuestType.Evolution)
			{
				evoQuest = quest;
				break;
			}
		}

		if(evoQuest == null)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		DIContainerWeb.LogicLayer.ConfirmAndRewardQuest(evoQuest, (comfirmQuestResult1) =>
		{
			comfirmQuestResult = comfirmQuestResult1;
		});

		while (comfirmQuestResult == null)
		{
			yield return null;
		}

		bool success = DIContainerWeb.GetAndHandleServerErrors(comfirmQuestResult.ServerError);
		if (success)
		{
			// QuestNotFound is accepted like None, so the result is still applied to the player.
			switch (comfirmQuestResult.Error)
			{
				case ConfirmAndRewardQuestError.None:
					break;
				case ConfirmAndRewardQuestError.QuestNotFound:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		if (!success)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		// Unlike the other results here, this one also receives the scout target balancing
		// provider.
		comfirmQuestResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.ScoutTargetBalancingDataProvider);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	public void EvolveFlocker()
	{
		StartCoroutine(EvaluateEvolveFlockerOnServer());
	}

	private IEnumerator EvaluateEvolveFlockerOnServer()
	{
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;
		EvolveFlockerResultSharedDataObject evolveFlockerResult = null;

		DIContainerWeb.LogicLayer.EvolveFlocker(false, DIContainer.Player.SelectedFlockerList, (evolveFlockerResult1) =>
		{
			evolveFlockerResult = evolveFlockerResult1;
		});

		while (evolveFlockerResult == null)
		{
			yield return null;
		}

		bool success = DIContainerWeb.GetAndHandleServerErrors(evolveFlockerResult.ServerError);
		if (success)
		{
			// Every listed Error value falls through to applying the result. Only a server-level
			// failure skips it, and an unlisted value throws.
			switch (evolveFlockerResult.Error)
			{
				case EvolveFlockerResult.None:
					break;
				case EvolveFlockerResult.FlockerNotFound:
					break;
				case EvolveFlockerResult.NoRequirements:
					break;
				case EvolveFlockerResult.AlreadyMaximumStars:
					break;
				case EvolveFlockerResult.NameIdMissmatch:
					break;
				case EvolveFlockerResult.BalancingMissing:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		if (!success)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		evolveFlockerResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	public void ClaimTaskRewards()
	{
		StartCoroutine(EvaluateClaimTaskRewardsOnServer());
	}

	public void SkipFtue()
	{
		// The FTUE manager's coroutine runs on this component, so it stops if this GameObject is
		// deactivated or destroyed.
		StartCoroutine(MonoBehaviourRegistry.Instance.GetMonoBehaviour<FirstTimeUserExperienceManager>().SkipFtue());
	}

	private IEnumerator EvaluateClaimTaskRewardsOnServer()
	{
		if (DIContainerWeb.IsRequestRunningOnServer)
		{
			yield break;
		}

		DIContainerWeb.IsRequestRunningOnServer = true;
		ClaimTaskRewardSharedDataObject claimTaskResult = null;

		// Take the first quest
		QuestSharedGameData firstQuest = null;
		// Takes the first task of the first quest, whatever its status. An empty quest log or an
		// empty task list clears the flag and sends nothing.
		foreach (QuestSharedGameData quest in DIContainer.Player.QuestLog.Quests)
		{
			firstQuest = quest;
			break;
		}

		// Take the first task from that quest
		TaskSharedGameData firstTask = null;
		if(firstQuest != null)
		{
			foreach (TaskSharedGameData task in firstQuest.Tasks)
			{
				firstTask = task;
				break;
			}
		}

		if(firstTask == null)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		DIContainerWeb.LogicLayer.ClaimTaskReward(firstQuest, firstTask, (comfirmQuestResult1) =>
		{
			claimTaskResult = comfirmQuestResult1;
		});

		while (claimTaskResult == null)
		{
			yield return null;
		}

		bool success = DIContainerWeb.GetAndHandleServerErrors(claimTaskResult.ServerError);
		if (success)
		{
			// QuestOrTaskNotFound and TaskNotFinished still fall through to applying the result.
			switch (claimTaskResult.Error)
			{
				case ClaimTaskRewardError.None:
					break;
				case ClaimTaskRewardError.QuestOrTaskNotFound:
					break;
				case ClaimTaskRewardError.TaskNotFinished:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		if (!success)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		claimTaskResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_soft");

		DIContainerWeb.IsRequestRunningOnServer = false;
	}

	public void ReadAllMessages()
	{	
		// Deactivating and then reactivating the message UI object leaves it active and sends
		// OnEnable to its enabled components.
		var messageList = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerProfileManagerUI>().GetMessageUIObject();
		messageList.SetActive(false);
		messageList.SetActive(true);
	}

	public void OpenPlayerUI()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("InvitePlayer");
	}

	public void FetchMessages()
	{
		// Both fetch buttons run a job on the CronJobInvoker that sits on the ContentLoader's
		// GameObject.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<CronJobInvoker>().InvokeFetchDummyMessages();
	}

	public void KickMeFromFriendList()
	{
		var friendIds = DIContainer.Player.SocialEnvironment.Data.AcceptedFriendIds;
	}

	public void GetAcceptedFriends()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().GetComponent<CronJobInvoker>().InvokeUpdateAcceptedFriendsJob();
	}

	public void InviteRecommendedFriend()
	{
		// Requests recommended friends with an empty list and 1, 1 as arguments. The handler
		// invites whoever comes back.
		DIContainerWeb.LogicLayer.GetRecommendedFriends(new List<string>(), 1, 1, OnReceivedRecommendedFriendToInvite);
	}

	private void OnReceivedRecommendedFriendToInvite(FetchFriendsSharedDataObject fetchFriendsResult)
	{
		fetchFriendsResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		// The fetch result is applied first. Then one invitation message per returned player is
		// sent, each reporting to InviteSent.
		foreach (PublicPlayerSharedDataObject playerData in fetchFriendsResult.FriendPublicPlayerDatas)
		{
			DIContainerWeb.LogicLayer.SendMessages("message_friend_invitation_request", string.Empty, 0, new List<string>() { playerData.SocialId }, InviteSent);
		}
	}

	private void InviteSent(GenericSharedDataObject genericSharedDataObject)
	{
		genericSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);
	}

	public void GetRecommendedFriend()
	{
		DIContainerWeb.LogicLayer.GetRecommendedFriends(new List<string>(), 1, 1, OnReceivedRecommendedFriends);
	}

	private void OnReceivedRecommendedFriends(FetchFriendsSharedDataObject fetchFriendsResult)
	{
		fetchFriendsResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);
	}

	private void OnMessagesRead(ReadMessageSharedDataObject messageReadSharedDataObject)
	{
		// Both listed Error values lead to applying the result. An unlisted value throws before
		// anything is applied.
		switch (messageReadSharedDataObject.Error)
		{
			case GenericSharedError.None:
				break;
			case GenericSharedError.NotAllowed:
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		messageReadSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
			DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);
	}

	private void OnOfferBought(BuyShopOfferSharedDataObject buyShopOfferSharedDataObject)
	{
		// Only the offer-level Error is checked here. A listed error logs a message and returns
		// without applying anything, and an unlisted value throws.
		switch (buyShopOfferSharedDataObject.Error)
		{
			case BuyShopOfferError.None:
				break;
			case BuyShopOfferError.BalancingMissing:
				DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
				return;
			case BuyShopOfferError.OfferNotShowable:
				DIContainer.Logger.Log(GetType(), "Buy failed not showable");
				return;
			case BuyShopOfferError.OfferNotBuyable:
				DIContainer.Logger.Log(GetType(), "Buy failed not buyable");
				return;
			default:
				throw new ArgumentOutOfRangeException();
		}

		buyShopOfferSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player,
			DIContainerLogic.InventoryService, DIContainer.TimingService,
			DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
	}

	public void SkipStoryQuest()
	{
		// Starts skipping for the first Story quest found and stops looking after it.
		foreach(var quest in DIContainer.Player.QuestLog.Quests)
		{
			if(quest.BalancingData.QuestType == QuestType.Story)
			{
				StartCoroutine(SkipAllTasksOfQuest(quest));
				break;
			}
		}
	}

	/// <summary>
	/// Works in two phases. It first grants, through AddLootTable, the summed hard currency skip
	/// cost of all unfinished tasks. It then skips those tasks one by one, waiting for each server
	/// reply before sending the next. It does not use IsRequestRunningOnServer.
	/// </summary>
	private IEnumerator SkipAllTasksOfQuest(QuestSharedGameData quest)
	{
		// Make sure player has enough HC to complete story quest
		float necessaryHC = 0;
		foreach (var task in quest.Tasks)
		{
			// A task counts as unfinished when its Status equals the enum's default value. Both
			// loops apply this same test.
			if (task.Data.Status != default(TaskDoneState))
				continue;
			foreach (var req in task.BalancingData.SkipTaskRequirements)
			{
				if ((int)req.RequirementType == HardCurrencyRequirementType && req.NameId.Equals("item_currency_hard"))
				{
					necessaryHC += req.Value;
				}
			}
		}
		if (necessaryHC > 0)
		{
			LootDropTable lootTable = new LootDropTable();
			lootTable.NameId = "item_currency_hard";
			// Ceiling rounds a fractional total up: a total of 12.25 grants 13.
			lootTable.Amount = (int)Math.Ceiling(necessaryHC);

			GenericSharedDataObject genericResult = null;
			DIContainerWeb.LogicLayer.AddLootTable(lootTable, new Dictionary<string, string>() { { "REASON", "Skip Story Quest Cheat" } }, 1, r => genericResult = r);
			// WaitWhile checks every frame until the callback stores the result.
			yield return new WaitWhile(() => genericResult == null);

			// A failure here ends the coroutine before any task is skipped.
			if (!DIContainerWeb.GetAndHandleServerErrors(genericResult.ServerError))
				yield break;
			if (genericResult.Error != GenericSharedError.None)
			{
				DIContainer.Logger.Error(GetType(), $"Error adding necessary hard currency for skipping tasks: {genericResult.Error}");
				yield break;
			}
			else
			{
				genericResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
					DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
					DIContainerBalancing.TaskBalancingDataProvider);
			}
		}

		// Complete the tasks instantly
		SkipTaskSharedDataObject result = null;
		foreach (var task in quest.Tasks)
		{
			if (task.Data.Status != default(TaskDoneState))
				continue;
			// Reset for each task, so WaitWhile waits for this task's reply and not the previous
			// task's.
			result = null;
			DIContainerWeb.LogicLayer.SkipTaskInstant(quest, task, r => result = r);
			yield return new WaitWhile(() => result == null);

			if (!DIContainerWeb.GetAndHandleServerErrors(result.ServerError))
				yield break;
			// A task-level error is only logged, and the result is still applied before the loop
			// moves to the next task. A server-level error ends the whole run.
			if (result.Error != SkipTaskError.None)
			{
				DIContainer.Logger.Error(GetType(), $"Error skipping task '{task.BalancingData.NameId}' of quest '{quest.BalancingData.NameId}': {result.Error}");
			}

			// Apply changes
			result.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
				DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
				DIContainerBalancing.TaskBalancingDataProvider);
		}
		DIContainer.Logger.Log(GetType(), "Finished skipping story quest tasks.");
	}
}
