/*
 * Runs the social login flow and links the logged-in Facebook account to the current Hatch player,
 * then reports success to the caller and refreshes the player icon and info. The login coroutine
 * starts a network add, then waits frame by frame on a local status value that the add and failure
 * handlers overwrite through a captured lambda. That status picks the next step. A conflict stores
 * the guest refresh token and restarts the game. A duplicate network clears the stored token. A
 * network failure logs the social session out again. After a successful add, the external social
 * id is sent to the server and stored on the player when the server replies. Logout ends the
 * social session and restarts the game with a different login method.
 */
using Chimera.UI;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;

/// <summary>
///     Handles login/logout and friend related tasks coming from social networks.
/// </summary>
public class SocialNetworkHandler : MonoBehaviour
{
    #region Login

    /// <summary>
    /// Starts the social network login; the callback gets true only when the login result carries
    /// no error and was not cancelled.
    /// </summary>
    public void LoginToSocial(Action<bool> callback)
    {
        // The login result goes to OnSocialLoggedIn, which moves the work into a coroutine so the
        // flow can wait across frames for the server link.
        DIContainer.SocialInfrastructureService.Login(
            result => OnSocialLoggedIn(callback, result));
    }

    public void OnSocialLoggedIn(Action<bool> callback, ILoginResult result)
    {
        // The coroutine runs on this MonoBehaviour, so Unity stops it if this component is
        // destroyed or its game object is deactivated.
        StartCoroutine(OnSocialNetworkLoggedInAndHandleProfileConflictsCoroutine(callback, result));
    }

    private void HandleFacebookLogin(ILoginResult result)
    {
        if (DIContainer.SocialInfrastructureService.IsLoggedIn())
        {
            AccessToken aToken = AccessToken.CurrentAccessToken;
        }
        else
        {
            // Only IsLoggedIn is checked, so a login that failed with an error is also logged as a
            // cancellation.
            DIContainer.Logger.Log("User cancelled login");
        }
    }

    /// <summary>
    ///     Logins into the Social Network and handles all related profile conflicts.
    /// </summary>
    private IEnumerator OnSocialNetworkLoggedInAndHandleProfileConflictsCoroutine(Action<bool> callback, ILoginResult result)
    {
        Debug.LogError("OnSocialNetworkLoggedInAndHandleProfileConflictsCoroutine");
        HandleFacebookLogin(result);
        // A cancelled or failed login has no token to link.
        if (!DIContainer.SocialInfrastructureService.IsLoggedIn())
        {
            FinishLogin(callback, result);
            yield break;
        }
        // The lambda captures this local, so a later callback from the add request writes it while
        // WaitWhile keeps reading it; as long as no callback arrives, the status stays Synching
        // and the coroutine keeps waiting.
        SynchNetworkStatus synchNetworkStatus = SynchNetworkStatus.Synching;
        AddFacebookNetworkToHatch(status =>
        {
            synchNetworkStatus = status;
        });

        // WaitWhile checks the predicate once per frame and resumes on the first frame after any
        // status other than Synching is set, including None on success.
        yield return new WaitWhile(() =>
        {
            return synchNetworkStatus == SynchNetworkStatus.Synching;
        });
        Debug.LogError("synchNetworkStatus " + synchNetworkStatus);
        // The conflict path saves the guest refresh token under guest_session_token, restarts the
        // game and returns without FinishLogin, so the caller's callback is never invoked on this
        // path.
        if (synchNetworkStatus == SynchNetworkStatus.ErrorConflict)
        {
            DIContainer.Logger.Error("ProfileConflict", "On Adding a new Network, a Profile conflict occured");
            PlayerPrefs.SetString("guest_session_token", DIContainerHatch.ServiceSession.GetRefreshToken());
            PlayerPrefs.Save();
            // Yielding on the nested coroutine holds the UI refresh and toast until RestartGame
            // has finished.
            yield return StartCoroutine(SwitchProfileCoroutine(HatchLoginMethod.ConnectAfterFacebookConflict));
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().UpdatePlayerIcon();
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().SetPlayerInfo();
            // The player name in the fallback text is read only after the restart has completed.
            UIRoot.ShowToast("Generic", new Dictionary<string, string> { { "Content", DIContainer.GetLocaService().Tr("common_account_synch_success_desc", "Succesfull Logged in as " + DIContainer.Player.SocialEnvironment.Data.SocialPlayerName) } });
            yield break;
        }
        else if(synchNetworkStatus == SynchNetworkStatus.ErrorDuplicateNetwork)
        {
            // Apart from clearing the stored guest token, a duplicate network falls through to
            // FinishLogin just like a successful add.
            PlayerPrefs.DeleteKey("guest_session_token");
        }
        else if(synchNetworkStatus == SynchNetworkStatus.ErrorNetworkFailure)
        {
            // On a server failure the social session is logged out again, but FinishLogin still
            // runs, so the callback result depends only on the login result.
            DIContainer.SocialInfrastructureService.Logout();
            UIRoot.ShowToast("Generic", new Dictionary<string, string> { { "Header", DIContainer.GetLocaService().Tr("common_toast_error_facebook_login_header", "Server Not Responding") }, { "Content", DIContainer.GetLocaService().Tr("common_toast_error_facebook_login__desc", "The server hasn't responded. Please try again!") } });
        }
        // Reached for None, ErrorDuplicateNetwork, ErrorNetworkFailure, ErrorInvalidParameters and
        // ErrorOtherReason; only the duplicate and failure cases take an extra step first.
        FinishLogin(callback, result);
        yield break;

    }

    /// <summary>
    /// Passes the login method unchanged to ContentLoader.RestartGame, so callers can yield until
    /// the restart coroutine completes.
    /// </summary>
    private IEnumerator SwitchProfileCoroutine(HatchLoginMethod loginMethod)
    {
        ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
        yield return StartCoroutine(contentLoader.RestartGame(loginMethod));
    }

    private void FinishLogin(Action<bool> callback, ILoginResult result)
    {
        // Only Error is checked here, so a cancelled login with no error still runs the bonus
        // evaluation, while the callback below reports false for it.
        if (String.IsNullOrEmpty(result.Error))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>().EvaluateFacebookLoginBonus();
        }

        // The name is requested only when none is stored and the session is still live; after
        // ErrorNetworkFailure the coroutine has already logged out, so this step is skipped.
        if (String.IsNullOrEmpty(DIContainer.Player.SocialEnvironment.Data.SocialPlayerName) &&
            DIContainer.SocialInfrastructureService.IsLoggedIn())
        {
            DIContainer.SocialInfrastructureService.GetSocialPlayerName(OnGotPlayerName);
        }

        // An empty or null Error counts as success, unless the login was cancelled.
        callback(String.IsNullOrEmpty(result.Error) && !result.Cancelled);
        // The icon and player info are refreshed after the callback, so code that runs inside the
        // callback sees them before they are updated.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().UpdatePlayerIcon();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerUI>().SetPlayerInfo();
    }

    /// <summary>
    ///     Checks the result of the social network name request.
    /// </summary>
    public void OnGotPlayerName(IGraphResult result)
    {
        // A cancelled result returns before ResultDictionary is read.
        if (result.Cancelled)
        {
            DIContainer.Logger.Error(GetType(), "Failed to get Facebook Player Name (cancelled)!");
            return;
        }

        object firstName;
        if (!result.ResultDictionary.TryGetValue("first_name", out firstName))
        {
            DIContainer.Logger.Error(GetType(), "Failed to get Facebook Player Name!");
        }
    }

    /// <summary>
    ///     Applies the social name confirmed by the server to the player.
    /// </summary>
    public void OnSetPlayerNameCallback(SetPlayerNameSharedDataObject playerNameSharedDataObject)
    {
        // Any ServerError other than Success leaves the stored name unchanged and skips
        // ApplyChangesOnPlayer.
        if (playerNameSharedDataObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            DIContainer.Logger.Error(GetType(), "Failed to add Social Player Name!");
            return;
        }

        DIContainer.Player.SocialEnvironment.Data.SocialPlayerName = playerNameSharedDataObject.PlayerName;
        playerNameSharedDataObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    /// <summary>
    ///     Adds the Facebook network to an existing Hatch account.
    /// </summary>
    public void AddFacebookNetworkToHatch(Action<SynchNetworkStatus> synchNetworkCallback)
    {
        Debug.LogError("AddFacebookNetworkToHatch");
        // The credentials are built from the current social access token. Success goes through
        // OnAddNetworkSuccess and failure through OnFailure; both end by passing a final status to
        // synchNetworkCallback, which releases the waiting login coroutine.
        DIContainerHatch.ServiceSession.GetCurrentPlayer().AddNetwork(new Rcs.NetworkCredentials(Rcs.FacebookNetworkCredentialsBuilder.Create(DIContainer.SocialInfrastructureService.GetAccessToken())),
                                                                                        () => OnAddNetworkSuccess(synchNetworkCallback),
                                                                                        code => OnFailure(code, synchNetworkCallback));
    }

    public void OnFailure(Rcs.Player.ErrorCode errorCode, Action<SynchNetworkStatus> synchNetworkCallback)
    {
        Debug.LogError("OnFailure " + errorCode);
        // Each known error code maps to the SynchNetworkStatus of the same name, for example
        // ErrorConflict to ErrorConflict. Any other code throws before the status callback runs,
        // so a waiting login coroutine keeps seeing Synching.
        switch (errorCode)
        {
            case Rcs.Player.ErrorCode.ErrorInvalidParameters:
                synchNetworkCallback(SynchNetworkStatus.ErrorInvalidParameters);
                break;
            case Rcs.Player.ErrorCode.ErrorConflict:
                synchNetworkCallback(SynchNetworkStatus.ErrorConflict);
                break;
            case Rcs.Player.ErrorCode.ErrorDuplicateNetwork:
                synchNetworkCallback(SynchNetworkStatus.ErrorDuplicateNetwork);
                break;
            case Rcs.Player.ErrorCode.ErrorNetworkFailure:
                synchNetworkCallback(SynchNetworkStatus.ErrorNetworkFailure);
                break;
            case Rcs.Player.ErrorCode.ErrorOtherReason:
                synchNetworkCallback(SynchNetworkStatus.ErrorOtherReason);
                break;
            default:
                throw new ArgumentOutOfRangeException("errorCode");
        }
    }

    public void OnRemoveNetworkFailure(Rcs.Player.ErrorCode errorCode, Action<SynchNetworkStatus> synchNetworkCallback)
    {
        Debug.LogError("OnRemoveNetworkFailure " + errorCode);
        // Uses the same one-to-one mapping as OnFailure, but for a failed network removal.
        switch (errorCode)
        {
            case Rcs.Player.ErrorCode.ErrorInvalidParameters:
                synchNetworkCallback(SynchNetworkStatus.ErrorInvalidParameters);
                break;
            case Rcs.Player.ErrorCode.ErrorConflict:
                synchNetworkCallback(SynchNetworkStatus.ErrorConflict);
                break;
            case Rcs.Player.ErrorCode.ErrorDuplicateNetwork:
                synchNetworkCallback(SynchNetworkStatus.ErrorDuplicateNetwork);
                break;
            case Rcs.Player.ErrorCode.ErrorNetworkFailure:
                synchNetworkCallback(SynchNetworkStatus.ErrorNetworkFailure);
                break;
            case Rcs.Player.ErrorCode.ErrorOtherReason:
                synchNetworkCallback(SynchNetworkStatus.ErrorOtherReason);
                break;
            default:
                throw new ArgumentOutOfRangeException("errorCode");
        }
    }

    public void OnRemoveDuplicatedNetworkSuccess(Action<SynchNetworkStatus> synchNetworkCallback)
    {
        // Retries the add with the same callback, so the caller receives the status of this second
        // attempt.
        AddFacebookNetworkToHatch(synchNetworkCallback);
    }

    public void OnAddNetworkSuccess(Action<SynchNetworkStatus> synchNetworkCallback)
    {
        Debug.LogError("OnAddNetworkSuccess");

        // None is reported right away, without waiting for the server to answer
        // SetExternalSocialId, so the login coroutine can resume before ExternalSocialId is
        // updated.
        DIContainerWeb.LogicLayer.SetExternalSocialId(DIContainer.SocialInfrastructureService.GetUserId(), OnSetSocialIdSuccess);
        synchNetworkCallback(SynchNetworkStatus.None);
    }

    public void OnSetSocialIdSuccess(SetExternalSocialIdSharedDataObject socialIdObject)
    {

        Debug.LogError("OnSetSocialIdSuccess " + socialIdObject.ServerError);
        // A failed server answer leaves ExternalSocialId unchanged and skips ApplyChangesOnPlayer.
        if (socialIdObject.ServerError != SharedDataBaseObject.NetworkError.Success)
        {
            DIContainer.Logger.Error(GetType(), "Failed to add external Social id!");
            return;
        }

        DIContainer.Player.SocialEnvironment.Data.ExternalSocialId = socialIdObject.ExternalSocialId;
        socialIdObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }

    #endregion

    #region Logout

    public void LogoutFromSocial(Action<bool> logoutSuccesfull)
    {
        StartCoroutine(LogoutFromSocialCoroutine(logoutSuccesfull));
    }

    /// <summary>
    /// The social session is logged out before the restart with ConnectAfterLogout. The callback
    /// receives true once the restart coroutine finishes, because no step here reports a failure.
    /// </summary>
    private IEnumerator LogoutFromSocialCoroutine(Action<bool> logoutSuccesfull)
    {
        DIContainer.SocialInfrastructureService.Logout();
        var synchNetworkStatus = SynchNetworkStatus.Synching;
        Action<SynchNetworkStatus> synchNetworkCallback = status =>
        {
            synchNetworkStatus = status;
        };
        yield return StartCoroutine(SwitchProfileCoroutine(HatchLoginMethod.ConnectAfterLogout));
        UIRoot.ShowToast("Generic", new Dictionary<string, string> { { "Content", DIContainer.GetLocaService().Tr("common_account_synch_success_desc", "Succesfull Logged in as " + DIContainer.Player.SocialEnvironment.Data.SocialPlayerName) } });
        logoutSuccesfull(true);
    }

    /// <summary>
    ///     Clears the external social id after the Facebook Network was removed from the Hatch account.
    /// </summary>
    public void OnRemoveNetworkSuccess(Action<SynchNetworkStatus> synchNetworkCallback)
    {
        // Sends an empty id through the same handler used after an add, so a Success answer stores
        // an empty ExternalSocialId; None is reported without waiting for that answer.
        DIContainerWeb.LogicLayer.SetExternalSocialId(string.Empty, OnSetSocialIdSuccess);
        synchNetworkCallback(SynchNetworkStatus.None);
    }
    #endregion

    #region Code Handling

    /// <summary>
    ///     Get a list of ids of the local players friends playing the app.
    /// </summary>
    public void GetFriendsPlayingApp()
    {
        DIContainer.SocialInfrastructureService.GetFriendsPlayingApp(OnGotFriendsPlaying);
    }

    private void OnGotFriendsPlaying(IGraphResult result)
    {
        // Every response replaces ExternalSocialFriendIds with a new empty dictionary, whatever
        // the result holds.
        DIContainer.Player.SocialEnvironment.ExternalSocialFriendIds = new Dictionary<string, int>();
    }

    /// <summary>
    ///     Get a list of ids of the local players friends not playing the app.
    /// </summary>
    public void GetFriendsNotPlayingApp()
    {
        DIContainer.SocialInfrastructureService.GetFriendsNotPlayingApp(OnGotFriendsNotPlaying);
    }

    private void OnGotFriendsNotPlaying(IGraphResult result)
    {
    }

    public void TriggerFacebookLogin()
    {
        // Reads FB.IsLoggedIn directly instead of going through the social service; when logged
        // out it returns before the icon refresh.
        if (!FB.IsLoggedIn)
        {
            DebugLog.Error("Facebook not logged in!");
            return;
        }
        DebugLog.Error("Player name: " + DIContainer.Player.SocialEnvironment.Data.SocialPlayerName);
        DebugLog.Error("Internal avatar name: " + DIContainer.Player.SocialEnvironment.Data.InternalAvatarName);
        DebugLog.Error("External Facebook ID: " + DIContainer.Player.SocialEnvironment.Data.ExternalSocialId);
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<PlayerIcon>().UpdatePlayerIcon();
    }
    #endregion
}
