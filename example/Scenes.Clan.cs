// The clan job in the scenes: the ClanManager screen's banner editor (a banner prefab it copies), its clan
// and member rows, the member info's rank toggles, the town's clan banner, the chat element (with the chat
// handler; the example prints the clan and global chats' rows) and the colour list the banners read (Resources
// "UI/ColorManager/ColorReferences", empty: a banner falls back to its default colours). Art stays blank
// placeholders.
using System;
using System.Collections.Generic;
using Chimera.UI;
using Bellanor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace PELVAVIO.Example
{
	internal static partial class Scenes
	{
		private static readonly bool s_clanScenes =
			After("ClanManager", script => ClanManagerScene((ClanManagerUI)script))
			&& After("PlayerInfo", script => ClanPlayerInfoScene((PlayerInfoMainUI)script))
			&& After("ClanLevelUp", BannerColors)
			&& UiScene("Chat", typeof(ChatUIElement), UILoadingState.StartLoading)
			&& After("Chat", script => ChatScene((ChatUIElement)script)) && ColorList();

		// The chat element (UIRoot's state "Chat") with the chat handler the start waits for, the chat
		// window's channel states (layer "State": State_Global, State_Clan, set by SetGlobal and SetClan)
		// and the message rows and previews it copies.
		private static void ChatScene(ChatUIElement chat)
		{
			chat.gameObject.AddComponent<ChatHandler>();
			RuntimeAnimatorController window = Host.Controller("State", new[] { "State_Global", "State_Clan" }, "SetGlobal", "SetClan")
				.AddTransition("State", null, "State_Global", false, "SetGlobal")
				.AddTransition("State", null, "State_Clan", false, "SetClan");
			Host.Animated(((Animator)Host.Get(chat, "m_chatWindowAnimator")).gameObject, window);
			Host.Set(chat, "m_chatMessagePrefab", SocialPrefab("ChatMessage", typeof(PlayerChatMessage)));
			Host.Set(chat, "m_chatMessageSelfPrefab", SocialPrefab("ChatMessageSelf", typeof(PlayerChatMessage)));
			Host.Set(chat, "m_chatMessageFlockerPrefab", SocialPrefab("ChatMessageFlocker", typeof(FlockerChatMessage)));
			Host.Set(chat, "m_chatMessageEventPrefab", SocialPrefab("ChatMessageEvent", typeof(FlockerChatMessage)));
			Host.Set(chat, "m_chatPreviewFlocker", SocialPrefab("ChatPreviewFlocker", typeof(FlockerChatMessage)));
			Host.Set(chat, "m_chatPreviewPlayer", SocialPrefab("ChatPreviewPlayer", typeof(PlayerChatMessage)));
			// The example prints the clan chat's rows (sender, level, text) and the global chat's (the game
			// notifications) as they come.
			chat.m_clanMessageRoot.AddComponent<ScreenTextWatch>().Label = "clan chat shows";
			chat.m_globalMessageRoot.AddComponent<ScreenTextWatch>().Label = "global chat shows";
		}

		// A member's clan rank: one toggle per ClanTitle in its order (Member, Officer, CoLeader, Leader), one
		// of them on at a time.
		private static void ClanPlayerInfoScene(PlayerInfoMainUI playerInfo)
		{
			ToggleGroup group = Host.Obj("ClanRanks", playerInfo.transform).AddComponent<ToggleGroup>();
			List<AnimatedToggle> toggles = (List<AnimatedToggle>)Host.Get(playerInfo, "m_clanRankToggles");
			foreach (string title in new[] { "Member", "Officer", "CoLeader", "Leader" })
			{
				AnimatedToggle toggle = Host.Child<AnimatedToggle>("ClanRank_" + title, group.transform);
				Host.Animated(toggle.gameObject, Host.VisibilityController());
				toggle.group = group;
				toggles.Add(toggle);
			}
			BannerColors(playerInfo);
		}

		private static bool ColorList()
		{
			ColorReferences colors = ScriptableObject.CreateInstance<ColorReferences>();
			Host.Set(colors, "m_colorDatas", new List<ColorData>());
			// (the path written out: reading ColorReferencesAccessor's field would load the list before it is there)
			EngineHost.AddResource("UI/ColorManager/ColorReferences", colors);
			return true;
		}

		// The banner editor copies a banner prefab: a banner with its images,
		// colours and a layout width.
		private static void ClanManagerScene(ClanManagerUI clanManager)
		{
			GameObject banner = SocialPrefab("ClanBanner", typeof(ClanBannerElement));
			banner.AddComponent<ClanBannerColors>();
			banner.AddComponent<LayoutElement>().minWidth = 100f;
			foreach (ClanBannerCreation creation in clanManager.GetComponentsInChildren<ClanBannerCreation>(true))
			{
				Host.Set(creation, "m_bannerPrefab", banner);
			}
			// The clan list's rows and the member list's rows and join requests.
			foreach (ClanListUI list in clanManager.GetComponentsInChildren<ClanListUI>(true))
			{
				GameObject row = SocialPrefab("ClanListElement", typeof(ClanListElement));
				BannerColors(row.transform);
				Host.Set(list, "m_clanElementPrefab", row);
				// The example prints each row's join type as the list fills.
				((Component)Host.Get(row.GetComponent<ClanListElement>(), "m_joinType")).gameObject.AddComponent<ScreenTextWatch>().Label = "clan list join type";
				// The search bar above the list.
				Part("ClanSearch", list.transform, typeof(ClanSearchElement));
			}
			foreach (ClanMembersUI members in clanManager.GetComponentsInChildren<ClanMembersUI>(true))
			{
				GameObject row = SocialPrefab("ClanMemberElement", typeof(ClanMemberElement));
				BannerColors(row.transform);
				Host.Set(members, "m_memberPrefab", row);
				Host.Set(members, "m_requestPrefab", SocialPrefab("ClanJoinRequest", typeof(ClanJoinRequest)));
			}
			// The contribution button's script beside the clan's details.
			foreach (ClanUI clanUI in clanManager.GetComponentsInChildren<ClanUI>(true))
			{
				Host.Set(Part("ClanContribute", clanUI.transform, typeof(ClanContribute)), "m_clanUI", clanUI);
				// The example prints the join type the create/edit form shows.
				((Component)Host.Get(clanUI, "m_joinConditions")).gameObject.AddComponent<ScreenTextWatch>().Label = "clan form join type";
			}
			BannerColors(clanManager);
		}

		// The banner the town shows over the clan house (Scenes.BuildTown).
		private static GameObject TownClanBanner(Transform town)
		{
			ClanBannerElement banner = (ClanBannerElement)Part("ClanBanner", town, typeof(ClanBannerElement));
			banner.gameObject.AddComponent<ClanBannerColors>();
			return banner.gameObject;
		}

		// Each banner of a screen takes its colours from its own object.
		private static void BannerColors(Component root)
		{
			foreach (ClanBannerElement element in root.GetComponentsInChildren<ClanBannerElement>(true))
			{
				if (element.GetComponent<ClanBannerColors>() == null)
				{
					element.gameObject.AddComponent<ClanBannerColors>();
				}
			}
		}
	}
}
