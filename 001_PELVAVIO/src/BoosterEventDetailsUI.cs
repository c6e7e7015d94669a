/*
 * Shows the details screen for the current booster event, choosing a look for teasing or running
 * and keeping a live countdown. Each time the UI state is added, Init refreshes the event setup
 * from the player's event environment. It then picks the matching timer label, sets the
 * "EventIsRunning" animator flag and fills the header, description and artwork. UpdateTimer
 * reschedules itself with Invoke. When a teasing timer ends, it refreshes the setup and switches
 * to running; when a running timer ends, it calls RemoveUiState on the UIRoot. The event kind (XP,
 * Shiny or Loot), read from the event's requirement tags, decides whether a rendered model or a
 * sprite is shown.
 */
using Chimera.UI;
using System;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class BoosterEventDetailsUI : BaseUIScene
{
	[SerializeField]
	private TextMeshProUGUI m_runningTimerLabel;

	[SerializeField]
	private TextMeshProUGUI m_teasingTimerLabel;

	[SerializeField]
	private TextMeshProUGUI m_headerLabel;

	[SerializeField]
	private TextMeshProUGUI m_descriptionLabel;

	[SerializeField]
	private UIChild m_child;

	[SerializeField]
	private RawImage m_renderTextureImage;

	[SerializeField]
	private Image m_contentImage;

	[SerializeField]
	private Transform m_renderContentRoot;

	private BoosterEventStateSetup m_boosterSetup;

	private GameObject m_renderTextureObject;

	private TextMeshProUGUI m_timerLabel;

	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		base.StartAddUiStateTransition(_eMenuTransition);
		SetSubstate("Default");
		// Init runs on every add transition, so the content and timer are rebuilt whenever the
		// screen opens, not only on first load.
		Init();
	}

	public void Init()
	{
		UpdateBoosterEvent();
		// Any state other than Teasing, JoinedRunning or Running leaves the labels, content and
		// timer as they were.
		if (m_boosterSetup.m_EventState == EventState.Teasing)
		{
			SetTeasingState();
		}
		else if (m_boosterSetup.m_EventState == EventState.JoinedRunning || m_boosterSetup.m_EventState == EventState.Running)
		{
			SetRunningState();
		}
	}

	/// <summary>
	/// m_boosterSetup is read from the environment's BoosterEventStateSetup property after the
	/// update call, so it reflects whatever the environment holds once refreshed.
	/// </summary>
	private void UpdateBoosterEvent()
	{
		BoosterEventStateSetup eventStateSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.UpdateCurrentBoosterEventStateSetup(DIContainerBalancing.BoosterEventSetupBalancingDataProvider, DIContainerLogic.InventoryService, DIContainer.Player.Inventory, DIContainer.TimingService, DIContainer.Logger);
		m_boosterSetup = DIContainer.Player.SocialEnvironment.EventEnvironment.BoosterEventStateSetup;
	}

	private void SetRunningState()
	{
		anim.SetBool("EventIsRunning", value: true);
		// The chosen label is what UpdateTimer later compares against to tell which phase has just
		// ended.
		m_timerLabel = m_runningTimerLabel;
		// Cancelling first keeps a single pending UpdateTimer chain; without it, each state switch
		// would add another self-rescheduling chain.
		CancelInvoke("UpdateTimer");
		UpdateTimer();
		SetContent();
	}

	private void SetTeasingState()
	{
		anim.SetBool("EventIsRunning", value: false);
		m_timerLabel = m_teasingTimerLabel;
		CancelInvoke("UpdateTimer");
		UpdateTimer();
		SetContent();
	}

	private void SetContent()
	{
		string eventTypeString = GetEventTypeString();
		// Only the first perk id drives the header, description and loot art, so the perk id list
		// needs at least one entry.
		PerkBalancingData balancingData = DIContainerBalancing.PerkBalancingDataProvider.GetBalancingData(m_boosterSetup.m_EventSetup.BoosterEventPerkNameIds[0]);
		// Localisation keys are the perk's LocaId plus a suffix; for example, LocaId "perk_a"
		// gives "perk_a_name" and "perk_a_desc".
		m_headerLabel.text = DIContainer.GetLocaService().Tr(balancingData.LocaId + "_name");
		m_descriptionLabel.text = DIContainer.GetLocaService().Tr(balancingData.LocaId + "_desc");
		// The previously rendered object is destroyed so that a switch from teasing to running
		// does not leave stacked copies under the render root.
		if (m_renderTextureObject != null)
		{
			UnityEngine.Object.Destroy(m_renderTextureObject);
		}
		if (eventTypeString == "XP" || eventTypeString == "Shiny")
		{
			anim.SetBool("UseRendering", value: true);
			// The prefab key is built from the event kind, for example
			// "BoosterEventRendering_Shiny".
			m_renderTextureObject = (UnityEngine.Object.Instantiate(DIContainer.GetAssetProvider("AssetProviderMap").GetObject("BoosterEventRendering_" + eventTypeString)) as GameObject);
			m_renderTextureObject.transform.SetParent(m_renderContentRoot, worldPositionStays: false);
			m_uiChild.m_RenderTextureManager.RenderContent("BoosterContent", new List<ContentNameAndModelPair>(), m_renderTextureImage);
			if (eventTypeString == "Shiny")
			{
				// For shiny events, every material on every renderer under the spawned object is
				// switched from the SHINY_OFF keyword to SHINY_ON, and the shiny effect settings
				// are applied to it.
				Renderer[] componentsInChildren = m_renderTextureObject.GetComponentsInChildren<Renderer>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					Material[] materials = componentsInChildren[i].materials;
					foreach (Material mat in materials)
					{
						mat.EnableKeyword("SHINY_ON");
						mat.DisableKeyword("SHINY_OFF");
						DIContainer.ShinyFxManager.ApplyXpShinyEffectSettings(mat);
					}
				}
			}
		}
		else if (eventTypeString == "Loot")
		{
			// Loot events show a sprite instead of a render, keyed by the perk's AssetId, for
			// example "BigLoot_" followed by that id.
			m_contentImage.sprite = (DIContainer.GetAssetProvider("AssetProviderSprites").GetObject("BigLoot_" + balancingData.AssetId) as Sprite);
		}
	}

	/// <summary>
	/// Tags are checked in list order, and the first matching tag decides. For example,
	/// ["CombatShinyBoostEvent", "XpDoublerEvent"] gives "Shiny". An empty list, or one with no
	/// match, gives "Loot".
	/// </summary>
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
		// Nothing happens until SetRunningState or SetTeasingState has chosen a label.
		if (!(m_timerLabel == null))
		{
			TimerSharedGameData eventTimer = m_boosterSetup.m_EventTimer;
			if (eventTimer.IsFinished(DIContainer.Player.Inventory))
			{
				if (m_timerLabel == m_runningTimerLabel)
				{
					MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
				}
				else
				{
					// The setup is refreshed before switching, so the running phase reads the
					// environment's current timer rather than the finished teasing one.
					UpdateBoosterEvent();
					SetRunningState();
				}
			}
			else
			{
				TimeSpan timeSpan = eventTimer.TimeLeftTillFinished(DIContainer.Player.Inventory);
				m_timerLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatShortDual(timeSpan);
				// TimeSpan.Days counts whole days. With 3 days left the label refreshes every 60
				// s; with 23 h 59 m left Days is 0, so it refreshes every 1 s.
				Invoke("UpdateTimer", (timeSpan.Days <= 0) ? 1f : 60f);
			}
		}
	}

	public void OnCheckOutClicked()
	{
		// The current state is removed first. XP events then also ask a registered ContentLoader
		// to load the town followed by fusion; if no loader is registered, nothing more happens.
		m_uiChild.RemoveCurrentUiState();
		if (GetEventTypeString() == "XP")
		{
			ContentLoader monoBehaviour = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
			if (!(monoBehaviour == null))
			{
				monoBehaviour.LoadTownAndFusionAfterwards();
			}
		}
	}
}
