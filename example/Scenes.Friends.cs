// The friends, mailbox and news job in the scenes: the player profile screen "PlayerProfile" (PlayerProfileManagerUI
// with its mailbox MessageUI, whose three categories claim all, reject all and reject all, and the FriendsUI of the
// friend list and the recommended players), opened by the map's player icon (a UIRootInvoker, as its button
// calls it); the nesting PlayerInfoMainUI hides and shows by parent; the news screen's card mapping. The social
// prefabs (friend and recommended rows, the mailbox message) are in SocialAssets, which Art lists as
// "AssetProviderSocial".
using System;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		public const string ProfileState = "PlayerProfile";

		private static readonly bool s_friendsScenes =
			UiScene(ProfileState, typeof(PlayerProfileManagerUI), UILoadingState.StartLoading)
			&& After(ProfileState, script => ProfileScene((PlayerProfileManagerUI)script))
			&& After("PlayerInfo", script => PlayerInfoScene((PlayerInfoMainUI)script))
			&& LoadAtStart("NewsRadioStation")
			&& After("NewsRadioStation", script => NewsScene((NewsSummaryUI)script))
			&& Builder("Map", scene =>
			{
				BuildMapUI();
				Object.FindObjectOfType<PlayerIcon>().gameObject.AddComponent<UIRootInvoker>();
			});

		// The profile: the mailbox's categories by what their button does, and the friends part.
		private static void ProfileScene(PlayerProfileManagerUI profile)
		{
			MessageUI mailbox = (MessageUI)Host.Get(profile, "m_messageUI");
			Host.Set(Host.Get(mailbox, "m_defaultMessageCategory"), "m_category", MessageSortingCategory.ClaimAll);
			Host.Set(Host.Get(mailbox, "m_friendMessageCategory"), "m_category", MessageSortingCategory.ClaimReject);
			Host.Set(Host.Get(mailbox, "m_clanMessageCategory"), "m_category", MessageSortingCategory.ClaimReject);
			Host.Animated(mailbox.gameObject, Host.VisibilityController("SetMessages", "SetNoMessages"));
			Part("Friends", profile.transform, typeof(FriendsUI));
		}

		// PlayerInfoMainUI shows and hides the friendship, clan name and contribution panels by their parents.
		private static void PlayerInfoScene(PlayerInfoMainUI info)
		{
			foreach (string field in new[] { "m_friendshipDisplay", "m_clanContribution" })
			{
				Transform panel = Blank(field.Substring(2) + "Panel", info.transform).transform;
				((Component)Host.Get(info, field)).transform.SetParent(Blank("Row", panel).transform, false);
			}
			((Component)Host.Get(info, "m_clanName")).transform.SetParent(Blank("clanNamePanel", info.transform).transform, false);
		}

		// The news cards: one card prefab for offers (laid out by its width), in a scroll snap.
		private static void NewsScene(NewsSummaryUI news)
		{
			NewsSummaryElementMapping offers = new NewsSummaryElementMapping { m_Type = NewsSummaryElementType.Offer };
			GameObject card = SocialPrefab("NewsCard", typeof(NewsSummaryCard));
			card.AddComponent<UnityEngine.UI.LayoutElement>().preferredWidth = 512f;
			offers.m_Prefab = card.GetComponent<NewsSummaryCard>();
			Host.Set(news, "m_elementMappings", new List<NewsSummaryElementMapping> { offers });
			// The cards scroll in the scroll snap's ScrollRect (which it requires), whose content is the card root.
			Component snap = (Component)Host.Get(news, "m_scrollSnap");
			snap.GetComponent<UnityEngine.UI.ScrollRect>().content = (RectTransform)Host.Get(news, "m_newsCardRoot");
		}

		// The social prefabs the friend lists and the mailbox instantiate by name.
		internal static Dictionary<string, Object> SocialAssets()
		{
			return new Dictionary<string, Object>
			{
				{ "FriendListItem", SocialPrefab("FriendListItem", typeof(FriendListElement)) },
				{ "RecommendedListItem", SocialPrefab("RecommendedListItem", typeof(RecommondedListElement)) },
				{ "SingleMessage", Nested(SocialPrefab("SingleMessage", typeof(SingleMessage)), "m_specialIcon", "m_lootAmount") }
			};
		}

		// MapUI opens the news screen without loading it first, as the town does (it is loaded at start).
		private static bool LoadAtStart(string name)
		{
			UiScenes[name].State = UILoadingState.StartLoading;
			return true;
		}

		// A prefab (kept out of the scenes) carrying the script, its placeholders and a show/hide animator (the
		// friends' and the clan's lists and chat rows).
		private static GameObject SocialPrefab(string name, Type script)
		{
			GameObject prefab = EngineHost.CreateAsset(name);
			prefab.AddComponent<RectTransform>();
			Host.Animated(prefab, Host.VisibilityController());
			Placeholders((MonoBehaviour)prefab.AddComponent(script));
			return prefab;
		}

		// The prefab with the objects of those fields of its script each under a panel of its own (the script
		// shows and hides them by their parent).
		private static GameObject Nested(GameObject prefab, params string[] fields)
		{
			Component script = prefab.GetComponents<MonoBehaviour>()[0];
			foreach (string field in fields)
			{
				((Component)Host.Get(script, field)).transform.SetParent(Blank(field.Substring(2) + "Panel", prefab.transform).transform, false);
			}
			return prefab;
		}
	}
}
