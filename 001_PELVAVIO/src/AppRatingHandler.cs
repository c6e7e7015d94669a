/*
 * Runs an app-rating prompt whose progress is kept in the persistent key-value store, so it
 * carries over between sessions. Game events call TriggerPromptWhenPossible, which sets a
 * triggered flag and appends the trigger name. ShowAppRatingPromptIfPossible then calls
 * CanShowAppRating and either opens the "AppRatingRequest" UI state or clears the trigger flags.
 * The prompt ends in ConfirmAppRating or DeclineAppRating. Each of these sends the stored trigger
 * list to analytics, writes the new rating state, clears the flags and removes the popup. Start
 * and OnDestroy add the handler to MonoBehaviourRegistry and remove it again, so other code can
 * look it up there.
 */
using Chimera.Library.Components.DotNet;
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Client;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

public class AppRatingHandler : MonoBehaviour
{
    #region Declarations

    /// <summary>
    /// Outcome reported to analytics. ConfirmAppRating always reports Rated; the decline values
    /// come from whoever calls DeclineAppRating.
    /// </summary>
    public enum AppRatingResult
    {
        DeclineFirst,
        DeclineSecond,
        Rated
    }

    /// <summary>
    /// Saved as its name string under "AppRating". CanShowAppRating parses it back and uses it to
    /// pick which requirement set applies.
    /// </summary>
    public enum AppRatingState
    {
        NotRated,
        Rated,
        Declined
    }

    /// <summary>
    /// Reason a prompt was requested; the names are joined into the "AppRatingTrigger" string.
    /// </summary>
    public enum AppRatingTrigger
    {
        RareFlockerGacha,
        DefeatedBoss,
        ReachedNewChapter,
        DefeatedRarePig,
        FlockerEvolution,
        PlayerLevelUp
    }

    #endregion //Declarations

    #region MonoBehaviour

    private IEnumerator Start()
    {
        // Start is a coroutine so that registration can wait frame by frame until the registry
        // singleton exists.
        yield return new WaitWhile(() => MonoBehaviourRegistry.Instance == null);

        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    private void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            // Removal goes by type, not by this instance.
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<AppRatingHandler>();
        }
    }

    #endregion //MonoBehaviour

    public void BlockNextPrompt()
    {
        // While this flag is set, CanShowAppRating returns false until ResetTriggerFlags clears
        // it. The result passed to the save callback is ignored.
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingBlocked", 1);
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
    }

    public void TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger trigger)
    {
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingTriggered", 1);
        string appRatingTriggers = DIContainer.PersistantKeyValueStorage.GetString("AppRatingTrigger", string.Empty);
        // A separator is added only when the list is not empty. Example: stored "DefeatedBoss"
        // plus PlayerLevelUp gives "DefeatedBoss;PlayerLevelUp", while an empty store gives
        // "PlayerLevelUp". A trigger already in the list is appended again.
        appRatingTriggers = appRatingTriggers + (!string.IsNullOrEmpty(appRatingTriggers) ? ";" : string.Empty) + trigger.ToString();
        DIContainer.PersistantKeyValueStorage.SetString("AppRatingTrigger", appRatingTriggers);
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
    }

    /// <summary>
    /// Determines if we can show the app rating.
    /// </summary>
    /// <returns>true if the app rating may be shown</returns>
    public bool CanShowAppRating()
    {
        // Both flags default to 0 when the key is absent, so nothing is shown until a trigger has
        // been recorded and no block is set.
        if (DIContainer.PersistantKeyValueStorage.GetInt("AppRatingTriggered", 0) <= 0 || DIContainer.PersistantKeyValueStorage.GetInt("AppRatingBlocked", 0) > 0)
			return false;
		string appRatingState = DIContainer.PersistantKeyValueStorage.GetString("AppRating", AppRatingState.NotRated.ToString());
        AppRatingHandler.AppRatingState state = AppRatingState.NotRated;
        try
        {
            // Enum.Parse throws on a stored name that is not a member. The catch then falls back
            // to NotRated, so the initial requirements are checked.
            state = (AppRatingHandler.AppRatingState)Enum.Parse(typeof(AppRatingHandler.AppRatingState), appRatingState);
        }
        catch(Exception e)
        {
            DIContainer.Logger.Error("Exception casting " + appRatingState + " to AppRatingState enumeration!", e);
            state = AppRatingState.NotRated;
        }

        if (state == AppRatingState.Rated)
			return false;

		// The key becomes "apprating_requirements_initial" or "apprating_requirements_declined".
		// Rated has already returned above.
		string requirementName = "apprating_requirements_";
		switch(state)
		{
			case AppRatingState.NotRated:
				requirementName += "initial";
				break;
			case AppRatingState.Declined:
				requirementName += "declined";
				break;
		}

		List<Requirement> requirementList = null;
		if(!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetRequirements(requirementName, out requirementList))
		{
			DIContainer.Logger.Log(this.GetType(), "Unable to find requirements '" + requirementName + "' in global gameplay values, assuming successful check.");
			// A missing requirement set counts as a pass.
			return true;
		}

		DIContainer.Logger.Log(this.GetType(), "Checking requirements '" + requirementName + "': " + requirementList.Count);
		// Requirements are checked against the current player.
		return DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, requirementList);
    }

	public bool ShowAppRatingPromptIfPossible()
	{
		bool canShowAppRating = CanShowAppRating();
		if(!canShowAppRating)
		{
			// A failed check also clears the trigger list and the block, so a later prompt needs a
			// fresh trigger.
			ResetTriggerFlags();
			return false;
		}
		else
		{
			this.ShowAppRatingPrompt();
			return true;
		}
	}

	/// <summary>
	/// Only call if the app rating should really be displayed
	/// </summary>
	public void ShowAppRatingPrompt()
	{
		UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		if (uiRoot == null)
			return;
		// Opens the prompt with no transition. If no UIRoot is registered, nothing happens and the
		// flags stay set.
		uiRoot.AddUiState("AppRatingRequest", string.Empty, MenuAnimationTransition.None);
	}

    /// <summary>
    /// Mark the app as rated and open the appropriate app store
    /// </summary>
    public void ConfirmAppRating()
    {
		try
		{
			// Analytics errors are caught so that the state change below still runs.
			DIContainer.GetAnalyticsHelper().TrackAppRatingResult(AppRatingResult.Rated.ToString(), DIContainer.PersistantKeyValueStorage.GetString("AppRatingTrigger", string.Empty));
		}
		catch
		{
			Debug.LogError("Exception while trying to log analytics");
		}
        // Once Rated is stored, CanShowAppRating returns false.
        DIContainer.PersistantKeyValueStorage.SetString("AppRating", AppRatingState.Rated.ToString());
        DIContainer.PersistantKeyValueStorage.SetInt("UpdatesSinceAppRating", 0);
        DIContainer.PersistantKeyValueStorage.DeleteKey("AppRatingDeclineTime");
        ResetTriggerFlags();
        
        DIContainer.ClientUpdateService.OpenAppropriateReviewPage();
		RemovePopup();
    }

    /// <summary>
    /// Mark the app as declined
    /// </summary>
    public void DeclineAppRating(AppRatingHandler.AppRatingResult result)
    {
		try
		{
			DIContainer.GetAnalyticsHelper().TrackAppRatingResult(result.ToString(), DIContainer.PersistantKeyValueStorage.GetString("AppRatingTrigger", string.Empty));
		}
		catch
		{
			Debug.LogError("Exception while trying to log analytics");
		}
        DIContainer.PersistantKeyValueStorage.SetString("AppRating", AppRatingState.Declined.ToString());
        // The current timestamp is stored as an int and then read back for the inventory timer, so
        // both use the same value.
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingDeclineTime", (int) DIContainer.TimingService.GetCurrentTimestamp());
        ResetTriggerFlags();
        // Starts the player's "timer_hours_since_ratingdecline" inventory timer at the stored
        // decline time.
        DIContainerLogic.InventoryService.AddOrUpdateTimer(DIContainer.Player.Inventory, "timer_hours_since_ratingdecline", DIContainer.PersistantKeyValueStorage.GetInt("AppRatingDeclineTime", 0), string.Empty);
 
        RemovePopup();
    }

    /// <summary>
    /// Internal function that removes the app rating flags.
    /// </summary>
    private void ResetTriggerFlags()
    {
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingTriggered", 0);
        DIContainer.PersistantKeyValueStorage.SetInt("AppRatingBlocked", 0);
        DIContainer.PersistantKeyValueStorage.SetString("AppRatingTrigger", string.Empty);
        // One save persists all three cleared values.
        DIContainer.PersistantKeyValueStorage.Save((bool b) => { });
    }

    /// <summary>
    /// Removes the popup and resets UI overlay coloration if needed
    /// </summary>
    private void RemovePopup()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        //Get overlay info
        if (uiRoot == null)
            return;

        UIChild uiState = uiRoot.GetUiChildForState("AppRatingRequest");
        // m_PreviousState names the screen that was shown before the popup.
        UIChild prevState = uiRoot.GetUiChildForState(uiRoot.m_PreviousState);

        //Remove popup
        bool restoreOverlay = prevState != null && !string.IsNullOrEmpty(prevState.OverlayType) && prevState.OverlayType == uiState.OverlayType;
        uiState.RemoveCurrentUiState(restoreOverlay);

        //Reset overlay alpha if needed
        if (restoreOverlay)
        {
            var overlay = uiRoot.GetUiOverlayByType(uiState.OverlayType);
            // Only this overlay type has its depth moved back to the previous state.
            if (overlay is UIOverlayPreviousStateHookedTransparent)
                (overlay as UIOverlayPreviousStateHookedTransparent).SetDepthToPrevious();
        }
    }
}
