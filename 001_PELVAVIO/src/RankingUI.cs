/*
 * Fills a leaderboard list of ranking rows from league scores, placing the local player's row at
 * its position and attaching the per-rank rewards of the current league. SetData always updates
 * the league icon, then builds the board only once; m_loaded blocks rebuilding until ForceReload
 * clears it. PrepareList sizes the pool of child rows under m_rankingRoot by creating or disabling
 * them. PopulateBoard then writes each entry into the row at the same index, in leaderboard order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Chimera.UI;
using PELVAVIO.Client.GameDatas;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

public class RankingUI : MonoBehaviour {
	public GameObject m_rankingRoot;
	public GameObject m_rankItemPrefab;
	public GameObject m_playerObject;
	public Image m_leagueIcon;
	/// <summary>
	/// Indexed by league level minus one; SetLeagueRank throws for a level outside 1 to the array
	/// length.
	/// </summary>
	public Sprite[] m_leagueIcons = new Sprite[5];
	private int m_currentLeagueID;
	private List<RankingListElement> m_rankingListElements = new List<RankingListElement>();
	/// <summary>
	/// Set true once PopulateBoard has filled rows; while true SetData only updates the icon.
	/// </summary>
	private bool m_loaded;

	public void Awake()
	{
		if(MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<RankingUI>(this);
		}
	}

	public void OnDestroy()
	{
		if(MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<RankingUI>();
		}
	}

	/// <summary>
	/// Set the complete data for the ranking
	/// </summary>
	/// <param name="leaderboardScores"></param>
	/// <param name="friends"></param>
	public void SetData(LeaderboardScores leaderboardScores, int leagueLevel, FetchFriendsSharedDataObject friends = null)
	{
		// The icon is updated even when the board is already loaded.
		SetLeagueRank(leagueLevel);

		if(m_loaded)
		{
			return;
		}

		if(friends == null)
		{
			//Use the UIRoot's Monobehaviour to start the coroutine since this object may be hidden
			UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			// Falls back to this object's own coroutine when no UIRoot is registered.
			if(root != null)
			{
				root.StartCoroutine(SetupPaticipants(leaderboardScores, leagueLevel));			
			}
			else
			{
				StartCoroutine(SetupPaticipants(leaderboardScores, leagueLevel));
			}

		}
		else
		{
			PopulateBoard(leaderboardScores, leagueLevel, friends);
		}
	}

	public void PrepareList(int count)
	{
		// The player row is visible only when there is at least one entry.
		m_playerObject.SetActive(count > 0);
		int currentObjectCount = m_rankingRoot.transform.childCount;
		DebugLog.Error("Have: " + currentObjectCount + " and need: " + count);
		// One entry is set aside for the player's row. Example: 10 entries and 6 children gives 9
		// here, so 9 - 6 + 1 = 4 rows are created, for 10 children.
		count--;
		if(currentObjectCount > count)
		{
			//Disable the last $ number of items
			int i = 0;
			foreach(Transform child in m_rankingRoot.transform)
			{
				// The user row is always kept on and not counted. Example: need 4 other rows with
				// 9 others present, the first 4 stay on and the other 5 are disabled.
				if(child.gameObject.name == "RankingListItem_User")
				{
					child.gameObject.SetActive(true);
					continue;
				}

				if(i < count)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);	
				}
				i++;
			}
		}
		else if(currentObjectCount <= count)
		{
			int difference = count - currentObjectCount + 1;

			for(int i = 0; i < difference; i++)
			{
				GameObject instantiatedObject = Instantiate(m_rankItemPrefab) as GameObject;
				instantiatedObject.transform.SetParent(m_rankingRoot.transform);
				instantiatedObject.transform.localScale = new Vector3(1f, 1f, 1f);
				instantiatedObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				instantiatedObject.transform.localRotation = Quaternion.identity;
			}

			foreach(Transform child in m_rankingRoot.transform)
			{
				child.gameObject.SetActive(true);
			}
		}
		else
		{
			foreach(Transform child in m_rankingRoot.transform)
			{
				child.gameObject.SetActive(true);
			}
		}

		// Moves the player row to the end of its siblings; PopulateBoard later moves it to its
		// entry's position.
		m_playerObject.transform.SetSiblingIndex(m_rankingRoot.transform.childCount);
	}

	/// <summary>
	/// Unity runs a coroutine up to its first yield inside StartCoroutine, so the board is filled
	/// before SetData returns.
	/// </summary>
	private IEnumerator SetupPaticipants(LeaderboardScores scores, int leagueLevel)
	{
		PopulateBoard(scores, leagueLevel);
		yield break;
	}

	private void PopulateBoard(LeaderboardScores scores, int leagueLevel, FetchFriendsSharedDataObject fetchFriendsSharedDataObject = null)
	{
		LeagueBalancingData league = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueStateSetup.CurrentLeagueBalancing;

		// With no scores the list is emptied and m_loaded stays false, so the next SetData tries
		// again.
		if(scores == null)
		{
			PrepareList(0);
			return;
		}

		//Prepare list vorbereiten
		PrepareList(scores.LeaderBoardEntries.Count);
		
		int i = 0;
		
		// Gathered after PrepareList so that each entry's index refers to a sized, active row.
		List<GameObject> children = new List<GameObject>();
		foreach(Transform child in m_rankingRoot.transform)
		{
			children.Add(child.gameObject);
		}

		Sprite scoreIcon = null;
		IconProvider provider = GetComponent<IconProvider>();
		if(provider != null)
		{
			// The score icon set is indexed by leagueLevel minus one, like the league icon array.
			scoreIcon = provider.GetIconFromSet("LeagueScore", leagueLevel - 1);
		}
		else
		{
			DIContainer.Logger.Error(GetType(), "Unable to load score icon for league " + league.NameId + " (" + leagueLevel + ")");
		}
		
		Dictionary<int, List<LootDropTable>> rewardData = GetRankRewards(league.LeagueLootTablesPerRank);
		int index = 0;

		foreach(LeaderBoardScore score in scores.LeaderBoardEntries)
		{
			FriendSharedGameData gameData;
			// An entry missing from the competitor dictionary is shown as the local player, as is
			// the entry whose social id matches the player's.
			bool found = DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors.TryGetValue(score.UniqueId, out gameData);

			if(!found || gameData.Data.SocialId == DIContainer.Player.SocialEnvironment.Data.SocialId)
			{
				// Builds the player's row data from the public inventory, wrapped as friend data
				// for RankingListElement.
				InventorySharedGameData asGameData = new InventoryGameData(DIContainer.Player.PublicPlayer.PublicInventory, DIContainerBalancing.InventoryBalancingDataProvider).SetInventoryService(DIContainerLogic.InventoryService) as InventorySharedGameData;

				// The children are read again after this move so that later index lookups follow
				// the new sibling order.
				m_playerObject.transform.SetSiblingIndex(i);
				m_playerObject.SetActive(true);
				children.Clear();
				foreach(Transform child in m_rankingRoot.transform)
				{
					children.Add(child.gameObject);
				}
				
				asGameData.FillDictionary(DIContainer.Player.PublicPlayer.PublicInventory);
				FriendSharedGameData asFriend = new FriendSharedGameData(DIContainer.Player.PublicPlayer);
				asFriend.SetInventory(asGameData);
				DebugLog.Error("Setting the data for the player");
				// Rewards are looked up by the entry's rank; ranks without a loot table get null.
				children[index].GetComponent<RankingListElement>().SetData(score.Points, score.Rank, rewardData.ContainsKey(score.Rank) ? rewardData[score.Rank] : null, league, asFriend, true, scoreIcon);
			}
			else
			{

				DebugLog.Error("Setting competitor at index: " + index + " and name: " + gameData.Data.SocialId + " " + gameData.Data.SocialPlayerName);
				children[index].GetComponent<RankingListElement>().SetData(score.Points, score.Rank, rewardData.ContainsKey(score.Rank) ? rewardData[score.Rank] : null, league, gameData, false, scoreIcon);
			}

			index++;
			i++;
		}
		m_loaded = true;
	}

	/// <summary>
	/// Groups keyed loot tables by KeyId, used here as the rank. Example: tables a and b with KeyId
	/// 1 and c with KeyId 2 give {1: [a, b], 2: [c]}, keeping order within a key.
	/// </summary>
	private Dictionary<int, List<LootDropTable>> GetRankRewards(List<KeyedLootDropTable> rewards)
	{
		Dictionary<int, List<LootDropTable>> result = new Dictionary<int, List<LootDropTable>>();
		foreach(KeyedLootDropTable dropTable in rewards)
		{
			LootDropTable newDrop = new LootDropTable();
			newDrop.NameId = dropTable.NameId;
			newDrop.Amount = dropTable.Amount;

			if(result.ContainsKey(dropTable.KeyId))
			{
				result[dropTable.KeyId].Add(newDrop);
			}
			else
			{
				result.Add(dropTable.KeyId, new List<LootDropTable>() { newDrop });
			}
		}
		return result;
	}


	public void SetPastWeekData(FinishLeagueSharedDataObject finishLeagueData, FetchCompetitorsRequestSharedDataObject competitorData, int leagueLevel)
	{
		// Clears m_loaded first, so SetData rebuilds from the group standings instead of returning
		// early.
		ForceReload();
		SetData(competitorData.GroupMembers, leagueLevel);
	}

	/// <summary>
	/// This method sets the flag to reload the leaderboard.
	/// </summary>
	public void ForceReload()
	{
		m_loaded = false;
	}

	public void SetLeagueRank(int leagueLevel)
	{
		// Example: level 1 gives index 0 and the first icon.
		m_currentLeagueID = leagueLevel - 1;
		m_leagueIcon.sprite = m_leagueIcons[m_currentLeagueID];
	}

	public Sprite GetLeagueIcon(int index)
	{
		// Takes a zero-based index, unlike the level passed to SetLeagueRank.
		return(m_leagueIcons[index]);
	}
}
