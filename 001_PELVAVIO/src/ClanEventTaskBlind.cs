/*
 * Fills one clan event task card. A quest id supplies the image, the bonus amount on each player
 * entry and the localized description. The clan task state supplies the completion bonus and hides
 * player slots beyond the number required. A list of resolved player ids is matched against clan
 * member friend data to fill slots, and that list is kept so RefreshFriendDatas can reapply it
 * with newer friend data, which needs SetFriendsThatResolvedQuest to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Clan;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[RequireComponent(typeof(Animator))]
public class ClanEventTaskBlind : MonoBehaviour
{
	[SerializeField] [Header("Quest Dependent")]
	private Image m_questImage;

	[SerializeField]
	private TextMeshProUGUI m_questText;

	[SerializeField] [Header("Clan Dependent")]
	private ResourceDisplay m_completionBonus;

	[SerializeField]
	private List<ClanEventTaskBlindPlayerEntry> m_clanEventTaskBlindPlayerEntries = new List<ClanEventTaskBlindPlayerEntry>();

	private Animator m_animator;

	/// <summary>
	/// Last id list given to SetFriendsThatResolvedQuest, reused as is by RefreshFriendDatas.
	/// </summary>
	private List<string> m_resolvedPlayerIds;

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public void SetFinished(bool finished)
	{
		// Sets the animator trigger "Finished" or "Normal" to switch the card's look.
		m_animator.SetTrigger(finished ? "Finished" : "Normal");
	}

	public void SetQuestDependentInfo(string questId)
	{
		IconPlacementHandler componentInChildren = m_questImage.GetComponent<IconPlacementHandler>();
		QuestSharedGameData questGameDataByName = DIContainer.Player.QuestLog.GetQuestGameDataByName(questId);
		// With an IconPlacementHandler on the image, the asset id is adjusted by it before the
		// sprite lookup; otherwise the raw asset id is used.
		if (componentInChildren != null)
		{
			m_questImage.sprite =
				DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(
					componentInChildren.GetIconNameAdjustments(questGameDataByName.BalancingData.AssetId)) as Sprite;
		}
		else
		{
			m_questImage.sprite =
				DIContainer.GetAssetProvider("AssetProviderSprites")
					.GetObject(questGameDataByName.BalancingData.AssetId) as Sprite;
		}

		foreach (ClanEventTaskBlindPlayerEntry clanEventTaskBlindPlayerEntry in m_clanEventTaskBlindPlayerEntries)
		{
			// Every entry gets the same amount from the quest's first loot table; a quest with no
			// loot sets no bonus.
			LootDropTable lootDropTable = questGameDataByName.BalancingData.Loot.FirstOrDefault();

			if (lootDropTable != null)
			{
				clanEventTaskBlindPlayerEntry.SetBonus(lootDropTable.Amount);
			}
		}

		// Only the first task is described; a quest with no tasks leaves the text unchanged.
		TaskSharedGameData taskSharedGameData = questGameDataByName.Tasks.FirstOrDefault();
		if (taskSharedGameData != null)
		{
			SetDescription(taskSharedGameData.BalancingData.LocaId, taskSharedGameData);
		}
	}

	public void SetClanTaskDependentInfo(ClanEventTaskState eventTaskState, EventStateSetup eventStateSetup)
	{
		PELVAVIO.Shared.vLatest.Logic.Interfaces.IInventoryItemBalancingData balancing;

		// If the event score item's balancing is missing, nothing changes, including which slots
		// are shown.
		if (!DIContainerBalancing.InventoryItemBalancingDataProvider.TryGetBalancingData("item_points_eventscore", out balancing))
		{
			return;
		}

		m_completionBonus.SetModel(balancing.AssetBaseId,
			eventStateSetup.m_EventBalanicng.ClanQuests[eventTaskState.EventTaskId]);

		// Slots from the needed count onward are hidden, e.g. needed 3 with 5 entries hides
		// entries 3 and 4; earlier slots are not reactivated here.
		for (int i = eventStateSetup.m_EventBalanicng.PlayersNeededForTaskCompletions; i < m_clanEventTaskBlindPlayerEntries.Count; i++)
		{
			m_clanEventTaskBlindPlayerEntries[i].gameObject.SetActive(false);
		}
	}

	private void SetDescription(string locaId, TaskSharedGameData task)
	{
		// The "{amount}" placeholder receives the task's target amount, formatted as a resource
		// amount.
		m_questText.text = DIContainer.GetLocaService().Tr(locaId, new Dictionary<string, string>()
		{
			{ "{amount}", DIContainer.NumberFormatProvider.GetResourceAmountFormat(task.BalancingData.TargetAmount) }
		});
	}

	public void RefreshFriendDatas(Dictionary<string, FriendSharedGameData> clanMemberFriendDatas)
	{
		SetFriendsThatResolvedQuest(clanMemberFriendDatas, m_resolvedPlayerIds);
	}

	public List<string> SetFriendsThatResolvedQuest(Dictionary<string, FriendSharedGameData> clanMemberFriendDatas, List<string> resolvedPlayerIds)
	{
		m_resolvedPlayerIds = resolvedPlayerIds;

		List<string> unknownFriendIds = new List<string>();

		// Stops at the shorter list, e.g. 4 slots and 6 ids fills 4 slots and ignores the last two
		// ids; ids without friend data are returned instead.
		for (int i = 0; i < m_clanEventTaskBlindPlayerEntries.Count && i < resolvedPlayerIds.Count; i++)
		{
			ClanEventTaskBlindPlayerEntry clanEventTaskBlindPlayer = m_clanEventTaskBlindPlayerEntries[i];

			if (clanMemberFriendDatas.ContainsKey(resolvedPlayerIds[i]))
			{
				clanEventTaskBlindPlayer.SetFriend(clanMemberFriendDatas[resolvedPlayerIds[i]]);
				continue;
			}

			unknownFriendIds.Add(resolvedPlayerIds[i]);
		}

		return unknownFriendIds;
	}
}
