/*
 * Shows the end-of-league result screen. SetResults takes the league setup from before the finish,
 * the finish result and the fetched group standings, and picks an active or an inactive layout. It
 * then applies both server results to the player and asks for a refreshed current league setup.
 * The active layout fills the new-league text, league icons, up to two reward slots and an
 * optional portrait frame from the raw drops. The inactive layout shows the inactivity text with a
 * stay or demotion label. OnLeaderboardClicked and OnClaimClicked read fields saved by SetResults,
 * so SetResults must run before either handler.
 */
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Animator this attribute guarantees is the one Start caches into m_anim, which SetActiveData
/// triggers.
/// </summary>
[RequireComponent(typeof(Animator))]
public class PvPLeagueResultUI : BaseUIScene {
	[SerializeField]
	private TextMeshProUGUI m_rankLabel;
	[SerializeField]
	private Image m_rankIcon;
	[SerializeField]
	private TextMeshProUGUI m_leaguePromotedLabel;
	[SerializeField]
	private Image m_promotionIcon;
	[SerializeField]
	private TextMeshProUGUI m_reward1DescriptionLabel;
	[SerializeField]
	private BasicUIItemDisplay m_reward1FirstReward;
	[SerializeField]
	private BasicUIItemDisplay m_reward1SecondReward;
	[SerializeField]
	private TextMeshProUGUI m_reward2Label;
	[SerializeField]
	private AvatarDisplay m_avatarDisplay;
	[SerializeField]
	private Image m_portraitFrame;
	[SerializeField]
	private TextMeshProUGUI m_inactivityLabel;
	[SerializeField]
	private GameObject m_itemPrefab;
	[SerializeField]
	private Animator m_rankingAnimator;
	[SerializeField]
	private GameObject m_leaderboardButton;
	/// <summary>
	/// Indexed by league level minus one, so levels 1 to 5 use slots 0 to 4, and a level outside
	/// that range makes the lookup throw.
	/// </summary>
	[SerializeField]
	private Sprite[] m_leagueIcons = new Sprite[5];

	private FinishLeagueSharedDataObject m_finishLeagueData;
	private FetchCompetitorsRequestSharedDataObject m_competitorData;
	private Animator m_anim;
	/// <summary>
	/// League unlock level read in SetResults before any result is applied, later handed to
	/// RankingResultUI.SetLeagueData.
	/// </summary>
	private int m_previousLeagueLevel;
	/// <summary>
	/// SetResults points this at the environment's competitor dictionary before the environment
	/// gets a new empty one, so the leaderboard button still sees the finished group's players.
	/// </summary>
	private Dictionary<string, FriendSharedGameData> m_leagueCompetitorsGameDatas = new Dictionary<string, FriendSharedGameData>();
	/// <summary>
	/// Balancing of the finished league taken from the pre-finish setup; when it is null SetResults
	/// always picks the inactive layout.
	/// </summary>
	private PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData m_finishedLeague;
	private LeagueStateSetup m_finishedLeagueStateSetup;

	public void Start()
	{
		// Registered so other components can reach this screen through MonoBehaviourRegistry.
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<PvPLeagueResultUI>(this);
		m_anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Order matters: the layout is built while the inventory still holds pre-finish values, then
	/// the competitor and finish results are applied, and only after that is the current league
	/// setup refreshed.
	/// </summary>
	public void SetResults(LeagueStateSetup stateSetupBeforeFinish, FinishLeagueSharedDataObject finishLeagueSharedDataObject, FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject)
	{
		m_competitorData = fetchCompetitorsRequestSharedDataObject;
		m_finishLeagueData = finishLeagueSharedDataObject;
		m_finishedLeagueStateSetup = stateSetupBeforeFinish;
		m_finishedLeague = stateSetupBeforeFinish.CurrentLeagueBalancing;

		// Read before ApplyChangesOnPlayer runs, so it is the level the player held during the
		// finished league.
		m_previousLeagueLevel = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league");

		// The inactive layout is used when the league or result is missing or the change is a
		// demotion for not taking part or for missed leagues; promotion, no change and any other
		// demotion use the active layout.
		if(m_finishedLeague == null || finishLeagueSharedDataObject == null || finishLeagueSharedDataObject.LeagueLevelChange == null || finishLeagueSharedDataObject.LeagueLevelChange.LevelChangeType == LeagueLevelChangeType.DemotionByNoParticipation || finishLeagueSharedDataObject.LeagueLevelChange.LevelChangeType == LeagueLevelChangeType.DemotionByMissedLeagues)
		{
			SetInactiveData();
		}
		else
		{
			SetActiveData();
		}

		//Only apply changes after we perform set data, because we still need the old ids for the framing score ids etc...

		if(fetchCompetitorsRequestSharedDataObject != null && fetchCompetitorsRequestSharedDataObject.Error == LeagueRequestError.None)
		{
			// Skipped on a missing response or any request error, so the player's data is left as
			// it was by this result.
			fetchCompetitorsRequestSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
		}

		// Stays 1 when there are no group members or the player's social id is not among the
		// entries.
		int currentRank = 1;

		if(m_finishedLeague != null)
		{
			if(m_competitorData != null && m_competitorData.GroupMembers != null)
			{
				List<LeaderBoardScore> scores = m_competitorData.GroupMembers.LeaderBoardEntries;
				//Look for the user's score.
				for(int i = 0; i < scores.Count; i++)
				{
					// First entry matching the player's social id wins. Example: entries with
					// ranks 1, 2, 3 where the third is the player gives a rank of 3.
					if(scores[i].UniqueId == DIContainer.Player.SocialEnvironment.Data.SocialId)
					{
						currentRank = scores[i].Rank;
						break;
					}
				}
			}

			m_rankLabel.text = currentRank.ToString();
			m_leagueCompetitorsGameDatas = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors;

			// Any exception from the analytics call is caught and only logged, so the rest of
			// SetResults still runs.
			try
			{
				DIContainer.GetAnalyticsHelper().TrackArenaResultAnalytics(currentRank.ToString(), 
					DIContainer.Player.SocialEnvironment.LeagueEnvironment.Data.JoinedLeagueGroupId,
					DIContainer.Player.SocialEnvironment.LeagueEnvironment.Data.JoinedScheduleId, DIContainer.Player);
			}
			catch
			{
				Debug.LogError("Exception while trying to log analytics");
			}
		}

		//Only apply changes after we perform set data, because we still need the old ids for the framing score ids etc...
		if(finishLeagueSharedDataObject != null)
		{
			// Clears the cached leaderboard and competitors before the finish result is applied;
			// m_leagueCompetitorsGameDatas keeps its reference to the old dictionary.
			DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores = null;
			DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors = new Dictionary<string, FriendSharedGameData>();
			finishLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider, DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);
		}

		// Runs after both results are applied to the player, so the requested setup follows the
		// new league state.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<ServerRequestInvoker>().InvokeUpdateCurrentLeagueSetup(false);
		DebugLog.Error("Finishing the league");
	}

	/// <summary>
	/// Relies on m_finishLeagueData and its LeagueLevelChange being non-null, which SetResults
	/// checks before calling it.
	/// </summary>
	private void SetActiveData()
	{
		m_anim.SetTrigger("State_OneReward");
		m_leaderboardButton.SetActive(true);

		if(m_inactivityLabel != null)
		{
			m_inactivityLabel.text = DIContainer.GetLocaService().Tr("pvp_result_rank_desc");
		}

		m_rankLabel.gameObject.SetActive(true);

		// Builds a key such as pvp_league_03_name for NewLevel 3, with the leading zero written
		// into the prefix.
		string newLeague = DIContainer.GetLocaService().Tr("pvp_league_0" + m_finishLeagueData.LeagueLevelChange.NewLevel + "_name");

		// Read before the finish result is applied, so the rank icon shows the finished league
		// while NewLevel picks the promotion icon.
		int currentLevel = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league");
		//Set promotion label
		if(m_finishLeagueData.LeagueLevelChange.LevelChangeType == LeagueLevelChangeType.Promotion)
		{
			newLeague = DIContainer.GetLocaService().Tr("pvp_result_promotion_desc", new Dictionary<string, string>() { { "{newleague}", newLeague } });
		}
		else if(m_finishLeagueData.LeagueLevelChange.LevelChangeType == LeagueLevelChangeType.None)
		{
			newLeague = DIContainer.GetLocaService().Tr("pvp_result_stay_desc", new Dictionary<string, string>() { { "{newleague}", newLeague } });
		}
		else
		{
			// Every change type other than promotion or no change gets the demotion text.
			newLeague = DIContainer.GetLocaService().Tr("pvp_result_demotion_desc", new Dictionary<string, string>() { { "{newleague}", newLeague } });
		}
		m_leaguePromotedLabel.text = newLeague;

		// Example: finishing in level 2 and promoting to level 3 uses icon slots 1 and 2.
		m_rankIcon.sprite = m_leagueIcons[currentLevel - 1];
		m_promotionIcon.sprite = m_leagueIcons[m_finishLeagueData.LeagueLevelChange.NewLevel - 1];

		//Inventory changes
		m_reward1FirstReward.gameObject.SetActive(false);
		m_reward1SecondReward.gameObject.SetActive(false);

		m_reward1FirstReward.gameObject.SetActive(false);
		m_reward1SecondReward.gameObject.SetActive(false);
		int resourceCount = 0;
		PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData newFramingScoreData = null;
		// Non-points items fill the reward slots in drop order; the first two are shown and any
		// further ones are only counted.
		foreach(PELVAVIO.Shared.vLatest.Generic.LootDropResult result in m_finishLeagueData.RawDrops)
		{
			PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData newData = DIContainerLogic.InventoryService.GenerateNewInventoryItemGameData(result.Level, result.NameId, result.Value, EquipmentSource.NoValue);
			
			if(newData == null)
			{
				Debug.LogError("Could not generate lootDrop for " + result.NameId);
				continue;
			}

			// A non-stacking points item is kept aside for the portrait frame instead of a reward
			// slot; if several arrive, the last one is kept.
			if(newData.ItemBalancing.ItemType == InventoryItemType.PointsNonStacking)
			{
				newFramingScoreData = newData;
				continue;
			}
			
			if(resourceCount == 0)
			{
				m_reward1FirstReward.gameObject.SetActive(true);
				m_reward1FirstReward.SetItem(newData);
			}
			
			if(resourceCount == 1)
			{
				m_reward1SecondReward.gameObject.SetActive(true);
				m_reward1SecondReward.SetItem(newData);
			}

			resourceCount++;
		}

		// The reward animation plays only when at least one reward slot was filled.
		m_rankingAnimator.SetBool("GetReward", resourceCount > 0);

		int frameType = -1;
		if(newFramingScoreData != null)
		{
			// The player's value for the points item, read before the finish result is applied.
			frameType = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, newFramingScoreData);
			//only for trophy lute
			int trophyLoot = 0;
			if(frameType == trophyLoot)
			{
				m_avatarDisplay.SetModel(DIContainer.Player.PlayerAsFriendData);
				string[] splitNameId = newFramingScoreData.ItemBalancing.NameId.Split('_');
				// Capitalises the last underscore-separated part of the item's NameId, so a NameId
				// ending in _gold gives the sprite name AvatarFrame_League_Gold.
				string fromName = "AvatarFrame_League_" + splitNameId[splitNameId.Length - 1].ToUpper()[0] + splitNameId[splitNameId.Length - 1].Substring(1,splitNameId[splitNameId.Length - 1].Length - 1);
				m_portraitFrame.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(fromName) as Sprite;
			}
		}

		// True only when the points item's value was 0; with no points item frameType stays -1 and
		// the flag is false.
		anim.SetBool("PortraitFrame", frameType == 0);
	}

	/// <summary>
	/// Hides the rewards and the leaderboard button, since this layout has no standings to show.
	/// </summary>
	private void SetInactiveData()
	{
		m_rankingAnimator.SetBool("GetReward", false);
		m_leaderboardButton.SetActive(false);
		int passedLeagues;

		// The inactivity text is shown and the rank hidden when the passed-league count can't be
		// read or is above zero.
		if(!DIContainer.Player.SocialEnvironment.LeagueEnvironment.TryGetPassedLeaguesSinceJoin(DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas, DIContainer.TimingService, out passedLeagues) || passedLeagues > 0)
		{
			if(m_inactivityLabel != null)
			{
				m_inactivityLabel.text = DIContainer.GetLocaService().Tr("pvp_result_inactive_desc", new Dictionary<string, string>() { { "{weekcount}", passedLeagues.ToString() } });
			}
			
			m_rankLabel.gameObject.SetActive(false);
			
		}

		int currentLevel = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_league");
		// Uses level 1 when no result or no level change was sent.
		string label = DIContainer.GetLocaService().Tr("pvp_league_0" + (m_finishLeagueData == null || m_finishLeagueData.LeagueLevelChange == null ? 1 : m_finishLeagueData.LeagueLevelChange.NewLevel) + "_name");

		//Set promotion label
		if(currentLevel == 1)
		{
			label = DIContainer.GetLocaService().Tr("pvp_result_stay_desc", new Dictionary<string, string>() { { "{newleague}", label } });
			m_leaguePromotedLabel.text = label;
			// At level 1 the text says the player stays, and both icons use slot 0.
			m_promotionIcon.sprite = m_rankIcon.sprite = m_leagueIcons[currentLevel - 1];
		}
		else
		{
			label = DIContainer.GetLocaService().Tr("pvp_result_demotion_desc", new Dictionary<string, string>() { { "{newleague}", label } });
			if(m_leaguePromotedLabel != null)
			{
				m_leaguePromotedLabel.text = label;
			}
			if(m_promotionIcon != null)
			{
				// Above level 1 both icons use the level below the current one, e.g. current level
				// 3 uses slot 1, which is level 2.
				m_promotionIcon.sprite = m_rankIcon.sprite = m_leagueIcons[currentLevel - 2];
			}
		}


		//Inventory changes
		m_reward1FirstReward.gameObject.SetActive(false);
		m_reward1SecondReward.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the Ranking state and passes it the finished group's standings and competitors, the
	/// finished league's per-rank loot tables and the pre-finish level, all saved by SetResults.
	/// </summary>
	public void OnLeaderboardClicked()
	{
		if(m_competitorData == null)
		{
			DebugLog.Error("PvPLeagueResultUI: Unable to load the leaderboard. Competitor data is null.");
			return;
		}

		UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

		if(root != null)
		{
			root.AddUiState("Ranking", string.Empty, MenuAnimationTransition.None);
		}
		else
		{
			Debug.LogError("No UIRoot");
		}

		// Runs even when no UIRoot was found, so the ranking screen gets its data whether or not
		// the state was added.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<RankingResultUI>().SetLeagueData(m_competitorData.GroupMembers, m_leagueCompetitorsGameDatas, m_finishedLeague.LeagueLootTablesPerRank, m_finishedLeague, m_finishedLeagueStateSetup, m_previousLeagueLevel, "PvPLeagueResult");
	}

	public void OnClaimClicked()
	{
		// Refreshes one CurrenciesDisplay element per currency the finish result changed, keyed by
		// the currency's name.
		foreach(KeyValuePair<string, int> currencyChange in m_finishLeagueData.InventoryChanges.GetCurrencyChanges(DIContainerBalancing.InventoryItemBalancingDataProvider))
		{
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + currencyChange.Key);
		}
	}

	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition(_eMenuTransition);
		// Each time the screen is shown it returns to the Default substate after the base
		// transition starts.
		SetSubstate("Default");
	}

	public void SetRankIcon()
	{

	}
}
