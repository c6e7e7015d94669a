/*
 * Fills the clan level-up screen each time the scene is added: banner, level, the perk gained and
 * up to three top contributors of the last level. The perk text comes from level-progression
 * balancing for the level just passed. If no entry matches, it comes from the member-limit table.
 * Top members are sorted locally by XPLastLevel and their contributions shown at once. Names and
 * avatars arrive later from a friends request handled by PopulateTopMembers. Tapping a contributor
 * fetches that member again and opens the player info screen.
 */
using System.Collections.Generic;
using System.Linq;

using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using UnityEngine.UI;

public class ClanLevelUp : Chimera.UI.BaseUIScene
{
	[SerializeField]
	[Header("General Info")]
	private TextMeshProUGUI m_clanLevelLabel;

	[SerializeField]
	private TextMeshProUGUI m_clanPerkUnlockedLabel;

	[SerializeField]
	private Image m_clanPerkUnlockedImage;

	[SerializeField]
	private ClanBannerElement m_clanBanner;

	[SerializeField]
	private GameObject m_perkObject;

	[SerializeField]
	[Header("Top Contributors")]
	private AvatarDisplay[] m_topMemberAvatars = new AvatarDisplay[3];

	[SerializeField]
	private TextMeshProUGUI[] m_placeRankLabels = new TextMeshProUGUI[3];

	[SerializeField]
	private TextMeshProUGUI[] m_topMemberNames = new TextMeshProUGUI[3];

	[SerializeField]
	private TextMeshProUGUI[] m_topMemberContributions = new TextMeshProUGUI[3];

	[SerializeField]
	private GameObject[] m_topMemberObjects = new GameObject[3];

	/// <summary>
	/// Members with non-zero XPLastLevel, highest first; GetContributorDetail indexes it by place.
	/// </summary>
	private List<ClanMember> m_clanMembers = new List<ClanMember> ();

	private Animator m_animator;

	private void Start ()
	{
		m_animator = GetComponent<Animator> ();
		MonoBehaviourRegistry.Instance.AddMonoBehaviour<ClanLevelUp> (this);
		SetSubstate ("Default");
	}

	public override void StartAddUiStateTransition (Chimera.UI.MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition (_eMenuTransition);

		SetSubstate ("Default");

		SetData ();
	}

	public void SetData ()
	{
		// The perk panel and all three places are re-enabled first, since an earlier showing may
		// have hidden some.
		m_perkObject.SetActive (true);
		for (int i = 0; i < 3; i++)
		{
			m_topMemberObjects [i].SetActive (true);
		}

		if (!DIContainer.Player.SocialEnvironment.IsInClan ())
			return;

		m_clanBanner.SetData (DIContainer.Player.SocialEnvironment.CurrentClan.Data.Banner);
		m_clanLevelLabel.text = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level.ToString ();

		GetUnlockedPerk ();
		GetTopClanMembers ();
	}

	/// <summary>
	/// Returns the value of the named perk item held by the clan, or 0 if the clan has none.
	/// </summary>
	private int GetClanPerkItemAmount (string perkItemName)
	{
		foreach (BasicItemSharedDataObject item in DIContainer.Player.SocialEnvironment.CurrentClan.Data.PerkItems)
		{
			if (item.NameId == perkItemName)
				return item.Value;
		}

		return 0;
	}

	private void GetUnlockedPerk ()
	{
		int currentClanLevel = DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level;
		foreach (var levelBalancing in DIContainerBalancing.GenericLevelProgressionBalancingDataProvider.GetBalancingDataList ())
		{
			if (levelBalancing.LevelableItemId != GenericLevelProgressionBalancingData.LevelableItemIdsContainer.LevelableItemId_ClanSharedLevel)
				continue;

			// Matches the clan level minus one. A clan that just reached level 5 uses the level 4
			// entry, the level that was passed.
			if (levelBalancing.Level != (currentClanLevel - 1))
				continue;

			// A matching entry without drop tables ends the search and falls through to the
			// member-limit check.
			if (levelBalancing.LevelPassedDropTables == null || levelBalancing.LevelPassedDropTables.Count == 0)
				break;

			int perkAmount = GetClanPerkItemAmount (levelBalancing.LevelPassedDropTables [0].NameId);
			// The localization key is the first drop table name with a suffix built by AddSuffix0x
			// from the clan's amount of that perk item.
			m_clanPerkUnlockedLabel.text = DIContainer.GetLocaService ().Tr (levelBalancing.LevelPassedDropTables [0].NameId.AddSuffix0x ("_", perkAmount));
			return;
		}

		var maxClanMemberCountPerLevel = new Dictionary<int, int> ();
		if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntDictionary (GlobalGamePlayBalancingData.GlobalClanGamePlayData.IntDict_MaxMembersForLevelIds.ClanMaxMembersForLevel, out maxClanMemberCountPerLevel))
		{
			DebugLog.Error (GetType (), "Unable to get the member count limits from balancing");
			return;
		}

		// A key for the current level means this level raises the member limit, and the new
		// maximum is appended to the text. Otherwise the perk panel is hidden.
		if (maxClanMemberCountPerLevel.ContainsKey (currentClanLevel))
		{
			var text = DIContainer.GetLocaService ().Tr ("clan_levelup_new_member_max");
			text += PELVAVIO.Shared.vLatest.SharedGameData.Clan.ClanSharedGameData.GetMaxClanMembers (DIContainerBalancing.GlobalGamePlayValuesProvider, DIContainer.Player.SocialEnvironment.CurrentClan.Data.Level).ToString ();

			m_clanPerkUnlockedLabel.text = text;
		}
		else
		{
			m_perkObject.SetActive (false);
		}
	}

	private void GetTopClanMembers ()
	{
		m_clanMembers.Clear ();

		foreach (var clanMem in DIContainer.Player.SocialEnvironment.CurrentClan.Data.ClanMembers)
		{
			// Members who gained no XP in the last level are left out of the ranking.
			if (clanMem.XPLastLevel == 0)
				continue;

			m_clanMembers.Add (clanMem);
		}

		m_clanMembers = m_clanMembers.OrderByDescending (o=> o.XPLastLevel).ToList ();

		if (m_clanMembers.Count == 0)
		{
			DebugLog.Error (GetType (), "Unable to get any top members. This should not be possible");
			return;
		}

		List<string> memberIds = new List<string> ();

		// Fills at most three places. With two qualifying members, only m_topMemberObjects[2] is
		// hidden below.
		for (int i = 0; i < Mathf.Min (3, m_clanMembers.Count); i++)
		{
			memberIds.Add (m_clanMembers [i].SocialId);
			m_topMemberContributions [i].text = m_clanMembers [i].XPLastLevel.ToString ();
		}

		if (m_clanMembers.Count < 3)
		{
			m_topMemberObjects [2].SetActive (false);
		}

		if (m_clanMembers.Count < 2)
		{
			m_topMemberObjects [1].SetActive (false);
		}

		// The busy flag stays set until PopulateTopMembers clears it on either path.
		DIContainerWeb.IsRequestRunningOnServer = true;
		Debug.LogError ("GetTopcontributer " + memberIds.Count);
		DIContainerWeb.LogicLayer.GetSpecificFriends (memberIds, PopulateTopMembers);
	}

	private void PopulateTopMembers (FetchFriendsSharedDataObject getFriendsResponse)
	{
		// handleError ends true only when the server-error check passes and Error is None. A
		// request error is logged and treated as failure, and any other error value throws.
		var handleError = DIContainerWeb.GetAndHandleServerErrors (getFriendsResponse.ServerError);

		if (handleError)
		{
			switch (getFriendsResponse.Error)
			{
				case FetchFriendsError.None:
					break;

				case FetchFriendsError.ServerRequestError:
					DIContainer.Logger.Log (GetType (), "There was a server request error while fetching friends.");
					handleError = false;
					break;

				default:
					throw new System.ArgumentOutOfRangeException ();
			}
		}

		if (!handleError)
		{
			DIContainerWeb.IsRequestRunningOnServer = false;

			return;
		}

		getFriendsResponse.ApplyChangesOnPlayer (DIContainer.Player,
			DIContainerLogic.InventoryService,
			DIContainer.TimingService,
			DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);

		DIContainerWeb.IsRequestRunningOnServer = false;
		Debug.LogError ("we got " + getFriendsResponse.FriendPublicPlayerDatas.Count + " contributers");

		// Returned players fill the places in response order.
		for (int i = 0; i < getFriendsResponse.FriendPublicPlayerDatas.Count; i++)
		{
			PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData playerData = new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData (getFriendsResponse.FriendPublicPlayerDatas [i]);
			m_topMemberAvatars [i].SetModel (playerData);
			m_topMemberNames [i].text = playerData.Data.SocialPlayerName;
		}
	}

	public void GetContributorDetail (Transform transform)
	{
		// The sibling index is shifted by one, so a transform at sibling index 1 maps to place 0;
		// results above 2 are ignored.
		int siblingIndex = transform.GetSiblingIndex () - 1;
		if (siblingIndex > 2)
		{
			return;
		}

		var id = m_clanMembers [siblingIndex].SocialId;
		List<string> ids = new List<string> ();
		ids.Add (id);
		// RecievedMemberDetails clears the busy flag before any check.
		DIContainerWeb.IsRequestRunningOnServer = true;
		DIContainerWeb.LogicLayer.GetSpecificFriends (ids, RecievedMemberDetails);
	}

	public void RecievedMemberDetails (FetchFriendsSharedDataObject friends)
	{
		DIContainerWeb.IsRequestRunningOnServer = false;
		if (!DIContainerWeb.GetAndHandleServerErrors (friends.ServerError))
		{
			DebugLog.Error (GetType (), "Unable to fetch clan player info. Server Error: " + friends.ServerError.ToString ());
			return;
		}

		if (friends.Error != FetchFriendsError.None)
		{
			DebugLog.Error (GetType (), "Unable to fetch clan player info. Error: " + friends.Error.ToString ());
			return;
		}

		friends.ApplyChangesOnPlayer (DIContainer.Player,
			DIContainerLogic.InventoryService,
			DIContainer.TimingService,
			DIContainerBalancing.QuestBalancingDataProvider,
			DIContainerBalancing.TaskBalancingDataProvider);
		// Exactly one player is expected, since one ID was requested.
		if (friends.FriendPublicPlayerDatas.Count != 1)
		{
			DebugLog.Error (GetType (), "Unable to display clan player info since invalid data was retrieved.");
			return;
		}

		var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot> ();
		// The PlayerInfo state is added before its component is looked up and given the data.
		uiRoot.AddUiState ("PlayerInfo", string.Empty, Chimera.UI.MenuAnimationTransition.None);

		var playerInfoText = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerInfoMainUI> ();
		var playerData = new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData (friends.FriendPublicPlayerDatas [0]);
		playerInfoText.SetData (playerData, false);
	}
}
