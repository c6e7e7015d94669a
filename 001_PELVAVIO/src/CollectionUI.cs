/*
 * Runs the collection screen, which has achievement, flocker and enemy sub-panels. Opening the
 * screen registers this component so list items can reach it, selects the achievement tab and
 * fills each panel with starting data. A list item's claim goes through ClaimPortrait, which
 * starts a coroutine. The coroutine waits for the shared server-request flag to clear, then sets
 * it, sends the claim and waits for the callback. It then checks errors, applies the result to the
 * local player, clears the flag and refreshes the currency displays and the matching panel.
 * Closing removes the UI state and returns town input to the town state.
 */
using System;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine;
using Chimera.UI;

public class CollectionUI : BaseUIScene {
	private enum CurrentCollectionScreen {
		Achievements,
		Flockers,
		Enemies
	}
	

	
	#region Public Properties
	public CollectionAchievementsUI AchievementUI {
		get { return m_achievementUI; }
	}
	#endregion
	#region Inspector fields

	[Header("Subscripts")]
	[SerializeField] CollectionAchievementsUI m_achievementUI;
	[SerializeField] CollectionFlockersUI m_flockerUI;
	[SerializeField] CollectionEnemiesUI m_enemyUI;

	[Header("Reset Toggles")]
	[SerializeField] AnimatedToggle m_achievementToggle;
	[SerializeField] AnimatedToggle m_flockerResetToggle;
	[SerializeField] AnimatedToggle m_enemyResetToggle;
	#endregion

	bool m_claimLockout = false;
	
	
	#region Public Methods
	
	/// <summary>
	/// Each registry lookup is checked for null, so closing still works when no CoreTownState or
	/// TownInputManager is registered.
	/// </summary>
	public void CloseCollectionUI() {
		m_uiChild.RemoveCurrentUiState();
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>() != null) {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>()
				.SetCollectionAttentionMarker();
		}


		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>() != null) {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>()
				.SetState(TownStates.Town);
		}
	}

	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition) {
		base.StartAddUiStateTransition(_eMenuTransition);
		
		// Registers only when no CollectionUI is registered yet, so reopening adds no duplicate.
		// The list items find this instance through the registry to call ClaimPortrait.
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionUI>() == null) {
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
		}

		// Every opening resets the view: the toggle and the "SetAchievements" trigger select the
		// achievement tab, and the flocker and enemy panels start on "Red" and "SmallPig".
		m_uiChild.SetSubstate("Default");
		m_achievementToggle.isOn = true;
		m_achievementUI.SetData();
		m_flockerUI.SetData("Red");
		m_enemyUI.SetData("SmallPig");

		GetComponent<Animator>().SetTrigger("SetAchievements");
	}


	/// <summary>
	/// User has clicked claim button for some collected flocker or pig indicated by nameID
	/// </summary>
	/// <param name="nameID"> nameID is "RedFlocker_e0" or "PigSmallA" in the form PigType or FlockerName</param>
	/// <param name="isFlocker">Whether just claimed item is a flocker</param>
	public void ClaimPortrait(string nameID, bool isFlocker) {
		// The coroutine runs on m_UiRoot, so its lifetime follows that object rather than this
		// component.
		m_UiRoot.StartCoroutine(EvaluateClaimPortrait(nameID, isFlocker));

	}
	#endregion

	#region Private Methods

	IEnumerator EvaluateClaimPortrait(string nameID, bool isFlocker) {
		// Polls once per frame until no other request holds the shared flag, then takes the flag.
		// Each exit path below clears it again.
		while (DIContainerWeb.IsRequestRunningOnServerSilent) {
			yield return null;
		}
		DIContainerWeb.IsRequestRunningOnServer = true;
		
		GenericSharedDataObject resultData = null;
		// The callback stores the result, and the loop stays here until it has handed back a
		// non-null object.
		DIContainerWeb.LogicLayer.ClaimCollectionReward(nameID, isFlocker, delegate(GenericSharedDataObject o) { resultData = o; });
		while (resultData == null) { yield return null; }

		// Server-level errors are handled first; only when they pass is the claim's own Error
		// value checked.
		bool success = DIContainerWeb.GetAndHandleServerErrors(resultData.ServerError);

		if (success) {
			switch (resultData.Error) {
				case GenericSharedError.None:
					
					break;
				case GenericSharedError.AddFailed:
				case GenericSharedError.RequestError:
					DIContainer.Logger.Log(GetType(), "There was a server request error while claiming a collection.");
					success = false;
					break;
				default:
					// The flag is cleared before throwing on an unhandled error value, so the
					// shared request lock is not left set.
					DIContainerWeb.IsRequestRunningOnServer = false;
					throw new ArgumentOutOfRangeException();
			}
		}

		//if success == false, then there was a server error, so return
		if (!success) {
			DIContainerWeb.IsRequestRunningOnServer = false;
			yield break;
		}

		//data from server has been successfully modified! now modify data and update state
		resultData.ApplyChangesOnPlayer(
		                                DIContainer.Player,
		                                DIContainerLogic.InventoryService,
		                                DIContainer.TimingService,
		                                DIContainerBalancing.QuestBalancingDataProvider,
		                                DIContainerBalancing.TaskBalancingDataProvider
		                               );

		// The flag is released only after the server result has been applied to the local player
		// data.
		DIContainerWeb.IsRequestRunningOnServer = false;
		
		
		// Both currency displays are refreshed because the reward may change either one. After
		// that, only the panel that matches the claimed kind re-reads its state.
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>()
			.RefreshUIElement("CurrenciesDisplay.item_currency_hard");
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>()
			.RefreshUIElement("CurrenciesDisplay.item_currency_soft");
		if (isFlocker) {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionFlockersUI>().RefreshNewState();
		} else {
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionEnemiesUI>().RefreshNewState();
		}
	}
	#endregion

}
