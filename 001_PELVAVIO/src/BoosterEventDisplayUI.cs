/*
 * Drives a small booster event banner that may only show while the event state is not NoEvent. On
 * show, it triggers a running or not-running animator state and instantiates a prefab for the
 * event kind under m_eventTypeRoot. It then starts the same self-rescheduling countdown used by
 * the details screen. When a running timer finishes, the banner triggers "Hide"; when a teasing
 * timer finishes, the banner switches to running. Clicking the banner adds the
 * "BoosterEventDetails" UI state, and OnDestroy cancels any pending timer call.
 */
using Chimera.UI;
using System;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

public class BoosterEventDisplayUI : BaseUIElement
{
	[SerializeField]
	private Animator m_animator;

	[SerializeField]
	private Transform m_eventTypeRoot;

	[SerializeField]
	private TextMeshProUGUI m_runningTimerLabel;

	[SerializeField]
	private TextMeshProUGUI m_teasingTimerLabel;

	private TextMeshProUGUI m_timerLabel;

	private GameObject m_eventTypeObject;

	private BoosterEventStateSetup m_boosterSetup;

	public override void OnStartShow(string substate)
	{
		base.OnStartShow(substate);
		Init();
	}

	public override bool IsShowAllowed
	{
		get
		{
			// The getter refreshes the setup as a side effect, so m_boosterSetup is current
			// whenever the UI asks whether the banner may show.
			UpdateBoosterEvent();
			return m_boosterSetup.m_EventState != EventState.NoEvent;
		}
	}

	public void Init()
	{
		UpdateBoosterEvent();
		if (m_boosterSetup.m_EventState == EventState.Teasing)
		{
			SetTeasingState();
		}
		else if (m_boosterSetup.m_EventState == EventState.JoinedRunning || m_boosterSetup.m_EventState == EventState.Running)
		{
			SetRunningState();
		}
	}

	private void UpdateBoosterEvent()
	{
		BoosterEventStateSetup eventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentBoosterEventStateSetup(DIContainerBalancing.BoosterEventSetupBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
		m_boosterSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.BoosterEventStateSetup;
	}

	private void SetRunningState()
	{
		m_animator.SetTrigger("EventRunning");
		CreatePrefab();
		m_timerLabel = m_runningTimerLabel;
		CancelInvoke("UpdateTimer");
		UpdateTimer();
	}

	private void SetTeasingState()
	{
		m_animator.SetTrigger("EventNotRunning");
		CreatePrefab();
		m_timerLabel = m_teasingTimerLabel;
		CancelInvoke("UpdateTimer");
		UpdateTimer();
	}

	/// <summary>
	/// Any earlier prefab is destroyed first, so each state switch leaves exactly one event-type
	/// object under the root.
	/// </summary>
	private void CreatePrefab()
	{
		if (m_eventTypeObject != null)
		{
			UnityEngine.Object.Destroy(m_eventTypeObject);
		}
		string eventTypeString = GetEventTypeString();
		// The prefab key is built from the event kind, for example "BoosterEvent_Loot".
		GameObject gameObject = UnityEngine.Object.Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("BoosterEvent_" + eventTypeString)) as GameObject;
		gameObject.transform.SetParent(m_eventTypeRoot, worldPositionStays: false);
		m_eventTypeObject = gameObject;
		if (eventTypeString == "Loot")
		{
			PerkBalancingData balancingData = DIContainerBalancing.PerkBalancingDataProvider.GetBalancingData(m_boosterSetup.m_EventSetup.BoosterEventPerkNameIds[0]);
			Image[] componentsInChildren = gameObject.GetComponentsInChildren<Image>();
			foreach (Image image in componentsInChildren)
			{
				// Only images without an assigned sprite receive the loot icon ("Icon_Loot_" plus
				// the first perk's AssetId), so artwork already set in the prefab is kept.
				if (image.sprite == null)
				{
					image.sprite = (DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("Icon_Loot_" + balancingData.AssetId) as Sprite);
				}
			}
		}
	}

	private string GetEventTypeString()
	{
		List<string> requirementTags = m_boosterSetup.m_EventSetup.RequirementTags;
		foreach (string text in requirementTags)
		{
			if (text.Equals("XpDoublerEvent"))
			{
				return "XP";
			}
			if (text.Equals("CombatShinyBoostEvent") || text.Equals("FlockerShinyDroprateBoostEvent"))
			{
				return "Shiny";
			}
		}
		return "Loot";
	}

	private void UpdateTimer()
	{
		if (!(m_timerLabel == null) && m_boosterSetup != null)
		{
			TimerSharedGameData eventTimer = m_boosterSetup.m_EventTimer;
			// A missing timer is handled as a finished one.
			if (eventTimer == null || eventTimer.IsFinished(DIContainer.Player.Inventory))
			{
				if (m_timerLabel == m_runningTimerLabel)
				{
					m_animator.SetTrigger("Hide");
				}
				else
				{
					// A finished teasing timer switches straight to running using the setup
					// already held, without refreshing it from the environment.
					SetRunningState();
				}
			}
			else
			{
				TimeSpan timeSpan = eventTimer.TimeLeftTillFinished(DIContainer.Player.Inventory);
				m_timerLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatShortDual(timeSpan);
				// The label refreshes every 1 s when less than a whole day is left, and every 60 s
				// otherwise.
				Invoke("UpdateTimer", (timeSpan.Days <= 0) ? 1f : 60f);
			}
		}
	}

	public void OnDestroy()
	{
		// Cancelling here stops a pending Invoke from calling UpdateTimer after the object is
		// gone.
		CancelInvoke("UpdateTimer");
	}

	public void OnEventDisplayClicked()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().AddUiState("BoosterEventDetails");
	}
}
