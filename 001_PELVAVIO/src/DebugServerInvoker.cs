/*
 * Drives debug actions against the backend and platform services and shows live account status.
 * Update rewrites each assigned label every frame with the Hatch session's networks, player id and
 * customer id, plus the Facebook login state. League actions read competitor ids from the player's
 * league leaderboard, request competitor or friend data, and apply the responses to the shared
 * player object. Finishing a league checks resolvability first, then a coroutine sends two
 * requests together, waits for both, and toggles the PvP league result screen. Other methods flip
 * the shared request flag, show a rewarded video ad, and use Unity's Social API.
 */
using System.Collections.Generic;
using System.Collections;
using Chimera.UI;
using Facebook.Unity;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.League;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedGameData.League;
using TMPro;
using UnityEngine;

public class DebugServerInvoker : MonoBehaviour
{
    public TextMeshProUGUI m_StatusText;
    public TextMeshProUGUI m_SharedIdText;
    public TextMeshProUGUI m_CustomerIdText;
    public TextMeshProUGUI m_FacebookStatusText;

    public void RegisterWithIdentity()
    {
        
    }

    public void ToggleServerPendingRequest()
    {
        // Setting this to true makes every coroutine that checks it (offer purchase, quest spawn,
        // league finish) return at once until it is flipped back; setting it to false while a
        // request runs lets a second one start.
        DIContainerWeb.IsRequestRunningOnServer = !DIContainerWeb.IsRequestRunningOnServer;
    }

    public void ShowVideoAd()
    {
        // The ads manager is given the enum member's name as a string, not the enum value.
        DIContainerHatch.HatchAdsManager.ShowAd(HatchAdType.RewardVideo.ToString());
    }

    public void SignInWithIdentity()
    {
        
    }

    public void SignOutFromIdentity()
    {

    }

    /// <summary>
    /// With no session, returns a fixed not-initialized text; with one, appends each network of the
    /// current player. Two networks A and B give "Hatch Status:  Network: A Network: B", with a
    /// double space after the colon because both the prefix and each entry bring one.
    /// </summary>
    public string GetHatchStatus()
    {
        if (DIContainerHatch.ServiceSession != null)
        {
            var statusMessage = "Hatch Status: ";

            foreach (var network in DIContainerHatch.ServiceSession.GetCurrentPlayer().GetNetworks())
            {
                statusMessage += " Network: " + network;
            }

            return statusMessage;
        }
        return "Hatch Status: not initialized";
    }

    /// <summary>
    /// Falls back to the same not-initialized text as GetHatchStatus when no session exists.
    /// </summary>
    public string GetHatchPlayerId()
    {
        if (DIContainerHatch.ServiceSession != null)
        {
            return "Hatch PlayerId: " + DIContainerHatch.ServiceSession.GetCurrentPlayer().GetPlayerId();
        }
        return "Hatch Status: not initialized";
    }

    /// <summary>
    /// Same pattern as GetHatchPlayerId, reading the customer id instead.
    /// </summary>
    public string GetHatchCustomerId()
    {
        if (DIContainerHatch.ServiceSession != null)
        {
            return "Hatch CustomerId: " + DIContainerHatch.ServiceSession.GetCurrentPlayer().GetCustomerId();
        }
        return "Hatch Status: not initialized";
    }

    /// <summary>
    /// Runs every frame; each label is optional, and an unassigned one is skipped rather than
    /// throwing.
    /// </summary>
    private void Update()
    {
        if (m_StatusText != null)
        {
            m_StatusText.text = GetHatchStatus();
        }

        if (m_SharedIdText != null)
        {
            m_SharedIdText.text = GetHatchPlayerId();
        }

        if (m_CustomerIdText != null)
        {
            m_CustomerIdText.text = GetHatchCustomerId();
        }

        if (m_FacebookStatusText != null)
        {
            // FB.IsLoggedIn is read fresh each frame, so the label follows login changes without
            // extra wiring.
            if (FB.IsLoggedIn)
            {
                m_FacebookStatusText.text = "Facebook: Logged in";
            }
            else
            {
                m_FacebookStatusText.text = "Facebook: NOT logged in";
            }
        }
    }

    private void OnSignupFailure(int errorCode, string message)
    {
        DebugLog.Log("IdentityService login failed: " + errorCode + " message: " + message);
    }

    private void OnGetCurrentLeagueSetupFinished(FinishLeagueSharedDataObject finishLeagueSharedDataObject)
    {
        finishLeagueSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider, DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider, DIContainer.Logger);
    }

    /// <summary>
    /// Collects the UniqueId of every leaderboard entry; if the scores or their entry list are
    /// null, the request goes out with an empty list.
    /// </summary>
    public void FetchCurrentLeagueOpponents()
    {
        List<string> currentCompetitors = new List<string>();

        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null &&
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
        {
            foreach (var leaderBoardScore in DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
            {
                currentCompetitors.Add(leaderBoardScore.UniqueId);
            }
        }

        DIContainerWeb.LogicLayer.GetCompetitorsRequestDTO(currentCompetitors, string.Empty, string.Empty, OnFetchedCompetitorsFinished);
    }

    /// <summary>
    /// Callback for FetchCurrentLeagueOpponents; it only applies the response to the player and
    /// shows nothing.
    /// </summary>
    private void OnFetchedCompetitorsFinished(FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject)
    {
        fetchCompetitorsRequestSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider, DIContainer.Logger);
    }

    public void FetchCompetitorFriendDatas()
    {
        List<string> currentCompetitors = new List<string>();

        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null && 
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
        {
            foreach (var leaderBoardScore in DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries)
            {
                currentCompetitors.Add(leaderBoardScore.UniqueId);
            }
        }

        // Uses the same id list as FetchCurrentLeagueOpponents, but requests those players' friend
        // data instead.
        DIContainerWeb.LogicLayer.GetSpecificFriends(currentCompetitors, OnFetchedCompetitorsFriendSharedGameData);
    }

    private void OnFetchedCompetitorsFriendSharedGameData(
        FetchFriendsSharedDataObject fetchFriendsSharedDataObject)
    {
        fetchFriendsSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService,
            DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider);

        // Competitors are cleared after the response is applied and then rebuilt from it, so the
        // collection holds only players from this response.
        DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors.Clear();

        foreach (var publicPlayerSharedDataObject in fetchFriendsSharedDataObject.FriendPublicPlayerDatas)
        {
            // Each competitor gets its own inventory object, built from its public inventory,
            // wired to the inventory service and filled. That inventory is attached to the friend
            // data, which is stored under its SocialId.
            InventorySharedGameData friendInventorySharedGameData =
                (new PELVAVIO.Client.GameDatas.InventoryGameData(publicPlayerSharedDataObject.PublicInventory,
                        DIContainerBalancing.InventoryBalancingDataProvider))
                    .SetInventoryService(DIContainerLogic.InventoryService);
            friendInventorySharedGameData.FillDictionary(publicPlayerSharedDataObject.PublicInventory);

            FriendSharedGameData friendSharedGameData = new FriendSharedGameData(publicPlayerSharedDataObject);
            friendSharedGameData.SetInventory(friendInventorySharedGameData);
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueCompetitors.Add(friendSharedGameData.Data.SocialId, friendSharedGameData);
        }
    }

    public void FinishCurrentLeague()
    {
        DebugLog.Error("Finishing the current league");
        LeagueStateSetup currentLeagueState = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider,
                                                                                                                                     DIContainerBalancing.LeagueBalancingDataProvider,
                                                                                                                                     DIContainerBalancing.LeagueScheduleBalancingDataProvider,
                                                                                                                                     DIContainerLogic.InventoryService,
                                                                                                                                     DIContainer.Player.Inventory,
                                                                                                                                     DIContainer.TimingService,
                                                                                                                                     DIContainer.Logger);

        // An unresolvable league stops here with a log and no request; only a resolvable state
        // starts the coroutine.
        if(!DIContainer.Player.SocialEnvironment.LeagueEnvironment.IsCurrentLeagueResolvable(DIContainer.Player, currentLeagueState, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.LeagueScheduleBalancingDataProvider, DIContainer.Player.SocialEnvironment.LeagueEnvironment.OrderedLeagueScheduleBalancingDatas))
        {
            DebugLog.Error("Cannot finish league. Current league is unresolvable");
            return;
        }

        StartCoroutine(EvaluateFinishLeague());
    }

    public IEnumerator EvaluateFinishLeague()
    {
        // The method is public, so this gate also covers callers other than FinishCurrentLeague.
        if (DIContainerWeb.IsRequestRunningOnServer)
            yield break;

        // Copy() keeps a snapshot taken before the finish request, which SetResults later receives
        // alongside the two responses.
        LeagueStateSetup stateSetupBeforeFinish = DIContainer.Player.SocialEnvironment.LeagueEnvironment.UpdateCurrentLeagueStateSetup(DIContainerBalancing.LeagueSetupBalancingDataProvider,
            DIContainerBalancing.LeagueBalancingDataProvider,
            DIContainerBalancing.LeagueScheduleBalancingDataProvider,
            DIContainerLogic.InventoryService,
            DIContainer.Player.Inventory, 
            DIContainer.TimingService,
            DIContainer.Logger).Copy();

        DIContainerWeb.IsRequestRunningOnServer = true;

        FinishLeagueSharedDataObject finishLeagueSharedDataObject = null;
        FetchCompetitorsRequestSharedDataObject fetchCompetitorsRequestSharedDataObject = null;

        List<string> currentCompetitors = new List<string>();

        if (DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores != null &&
            DIContainer.Player.SocialEnvironment.LeagueEnvironment.LeagueLeaderboardScores.LeaderBoardEntries != null)
        {
            foreach (var leaderBoardScore in DIContainer.Player.SocialEnvironment.LeagueEnvironment
                .LeagueLeaderboardScores.LeaderBoardEntries)
            {
                currentCompetitors.Add(leaderBoardScore.UniqueId);
            }
        }

        // Both requests are sent back to back; each callback only stores its response.
        DIContainerWeb.LogicLayer.GetCompetitorsRequestDTO(currentCompetitors, string.Empty, string.Empty, o =>
        {
            fetchCompetitorsRequestSharedDataObject = o;
        });

        DIContainerWeb.LogicLayer.FinishCurrentLeague(o =>
        {
            finishLeagueSharedDataObject = o;
        });

        // Waits until both responses have arrived, in whichever order they come.
        while (finishLeagueSharedDataObject == null || fetchCompetitorsRequestSharedDataObject == null)
            yield return null;

        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // If the result screen is already the current UI state, it is closed and the responses are
        // discarded; otherwise it is opened and filled.
        if (uiRoot.CurrentState == "PvPLeagueResult")
        {
            uiRoot.RemoveUiState();
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        uiRoot.AddUiState("PvPLeagueResult");

        var pvpui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PvPLeagueResultUI>();

        pvpui.SetResults(stateSetupBeforeFinish, finishLeagueSharedDataObject, fetchCompetitorsRequestSharedDataObject);
        // The flag is released only after the results are handed to the result UI.
        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    public void AuthenticateSocialPlatform()
    {
        // Without a local user nothing can authenticate, so a toast and an error log report the
        // social platform's type and the method returns.
        if (Social.localUser == null)
        {
            UIRoot.ShowToast("Generic", new Dictionary<string, string>
            {
                {"Header", "Authentication failed"},
                {"Content", "No local user was found to authenticate on the platform " + DIContainer.SocialPlatform.GetType()}
            });
            DIContainer.Logger.Error(GetType(), "No local user! Failed to authenticate social platform with implementation: " + DIContainer.SocialPlatform.GetType());
            return;
        }

        // Authentication runs asynchronously. Only a failure is reported, with the same toast
        // template; a success does nothing further here.
        Social.localUser.Authenticate(success =>
        {
            if (!success)
            {
                UIRoot.ShowToast("Generic", new Dictionary<string, string>
                {
                    {"Header", "Authentication failed"},
                    {"Content", "Failed to authenticate user on platform " + DIContainer.SocialPlatform.GetType()}
                });
                DIContainer.Logger.Error(GetType(), "Failed to authenticate social platform with implementation: " + DIContainer.SocialPlatform.GetType());
            }
        });
    }

    public void ShowSocialPlatformAchievements()
    {
        // Opens the achievements UI of whichever platform Social.Active refers to.
        Social.Active.ShowAchievementsUI();
    }
}
