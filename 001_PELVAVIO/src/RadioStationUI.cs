using System.Collections;
using Chimera.UI;
using UnityEngine;
using Chimera;

public class RadioStationUI : BaseUIScene
{
	[SerializeField]
	private AnimatedToggle[] m_tabControls;

	[SpaceAttribute(5)]
	[SerializeField]
	private NewsFeedUI m_newsFeedUI;

	[SerializeField]
	private float m_newsFeedInitialDelay = 0.5f;

	// Responsible for the red dot notification on Daily Login TAB
	[SpaceAttribute(5)]
	[SerializeField]
	private Animator m_dailyLoginTabAnimator;

	// Responsible for the Daily Login UI
	[SerializeField]
	private DailyLoginUI m_dailyLoginUI;
	private bool m_dailyLoginCached = false;

	bool m_isOpen = false;

	protected override void Awake()
	{
		base.Awake();

		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.AddMonoBehaviour<RadioStationUI>(this);
		}

		// Initialize the UI.
		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.Init(m_UiRoot);
		}
	}

	private void OnDestroy()
	{
		if (MonoBehaviourRegistry.Instance != null)
		{
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<RadioStationUI>();
		}
	}

	/************************* Base functionality *************************/
	public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		SetSubstate("Default");

		if (MonoBehaviourRegistry.Instance != null)
			MonoBehaviourRegistry.Instance.AddMonoBehaviour(m_dailyLoginUI);

		StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
	}

	private IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
	{
		if (anim.runtimeAnimatorController != null)
		{
			// Important: Delay by one frame to make sure that the UI is hidden
			// and we do not proceed with ad impacter logic.
			yield return null;

			anim.SetTrigger ( "Show" );

			// Resume ad impacter logic
			if (m_impacter != null)
			{
				m_impacter.enabled = true;
			}

			while (!anim.GetCurrentAnimatorStateInfo( anim.GetLayerIndex ( "Visibility" ) ).IsName ( "Visible" ))
			{
				yield return null;
			}

			// Additional delay from animations of the rest of the menu
			yield return new WaitForSeconds( 0.25f );
		}
		

		m_uiChild.OnAddFinished ();

		// Turning on tab 0 may fire its toggle handler, but OpenNewsTab returns early because
		// m_isOpen is still false here.
		if (m_tabControls.Length > 0 && m_tabControls[0] != null)
		{
			m_tabControls[0].isOn = true;
		}

		// Configure red dot notification on Daily Login TAB
		if (m_dailyLoginTabAnimator != null)
		{
			// A non-zero unlock item value clears the Disable flag on the tab's notification
			// animator.
			if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_daily_login", string.Empty) > 0) // if unlocked
			{
				m_dailyLoginTabAnimator.SetBool("Disable", false);
			}
			else // if locked
			{
				m_dailyLoginTabAnimator.SetBool("Disable", true);
			}
		}

		// m_isOpen is set only after the Visibility layer finishes its transition, so tab handlers
		// cannot start a feed during the open animation.
		yield return new WaitWhile(() => anim.IsInTransition(anim.GetLayerIndex("Visibility")));
		m_isOpen = true;

		// Show the appropriate content of the FIRST TAB ONLY.
		if (m_newsFeedUI != null)
		{
			if (m_newsFeedInitialDelay > 0)
			{
				yield return new WaitForSeconds(m_newsFeedInitialDelay);
			}

			// Loading entries from an earlier open are cleared, because their coroutines may have
			// stopped and would otherwise block the feed forever.
			m_newsFeedUI.ClearLoading();
			m_newsFeedUI.ResetIndex();

			// Feed 0 is shown only if tab 0 is still selected after the delay, so a tab picked
			// meanwhile is kept.
			if (m_tabControls.Length > 0 && m_tabControls[0] != null && m_tabControls[0].isOn)
			{
				m_newsFeedUI.ShowFeed(0);
			}
		}
	}

	public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
	{
		if (m_newsFeedUI != null)
		{
			// Force hide the current index so we free up the native side to start
			// loading the ads again.
			m_newsFeedUI.ResetIndex();
		}

		if (MonoBehaviourRegistry.Instance != null)
			MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<DailyLoginUI>();

		m_isOpen = false;

		if (m_impacter != null)
		{
			m_impacter.enabled = false;
		}

		StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
	}

	private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
	{
		if (anim.runtimeAnimatorController != null)
		{
			anim.SetTrigger( "Hide");

			while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex ( "Visibility" ) ).IsName ( "Hidden" ))
			{
				yield return null;
			}
		}

		m_uiChild.OnRemoveFinished ();
			// Every tab except tab 0 is switched off, so the menu always reopens on tab 0.
			for (int i = 1; i < m_tabControls.Length; i++)
		{
			if (m_tabControls[i] == null)
			{
				continue;
			}

			m_tabControls[i].isOn = false;
		}

		// Enable TAB 0 which is always the default selected
		if (m_tabControls.Length > 0 && m_tabControls[0] != null)
		{
			m_tabControls[0].isOn = true;
		}
	}

	/************************* Public API *************************/
	/// <summary>
	/// Opens the news tab.
	/// </summary>
	public void OpenNewsTab()
	{
		if (!m_isOpen)
		{
			return;
		}

		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.ShowFeed(0);
		}
	}

	public void OpenDailyLoginTab()
	{
		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.HideCurrentFeed();
			// The reset lets any feed tab, even the one hidden here, be shown again later.
			m_newsFeedUI.ResetIndex();
		}

		// Because our Daily Login UI is take control of a MonoBehaviourRegistry upon open
		// we want this to be executed once after open only
		// once is enough and after that only visual needs update
		if (!m_dailyLoginCached)
		{
			if (m_dailyLoginUI != null)
			{
				m_dailyLoginUI.AssociatedUIChild = m_uiChild;
				m_dailyLoginUI.SetData();
				m_dailyLoginCached = true;
			}
		}

	}

	/// <summary>
	/// Opens the promo tab.
	/// </summary>
	public void OpenCrossPromotionTab()
	{
		if (!m_isOpen)
		{
			return;
		}

		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.ShowFeed(1);
		}
	}

	/// <summary>
	/// Opens the angry birds tab.
	/// </summary>
	public void OpenAngryBirdsTab()
	{
		if (!m_isOpen)
		{
			return;
		}

		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.ShowFeed(2);
		}
	}

	/// <summary>
	/// Opens the Toons TV tab.
	/// </summary>
	public void OpenToonsTVTab()
	{
		if (!m_isOpen)
		{
			return;
		}

		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.ShowFeed(3);
		}
	}

	/// <summary>
	/// Closes the RadioStation window.
	/// </summary>
	public void CloseWindow()
	{
		// Ensure the next iteration of Daily Login
		// will re-read and refresh from the latest state
		m_dailyLoginCached = false;

		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.HideCurrentFeed();
			m_newsFeedUI.ResetIndex();
		}

		m_uiChild.RemoveCurrentUiState();

		// might not exist in some occasion
		if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>() != null)
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);

		// Unpause Music
		DIContainer.GetAudioManager().ResumeMusic();

		//Unpause UI sounds
		DIContainer.GetAudioManager().UnpauseSounds(true, true);
	}

	/// <summary>
	/// Manually register a feed. Used to handle feeds that get switch in past an initial start delay,
	/// such as for Toon's TV.
	/// </summary>
	public void RegisterFeed(string identifier)
	{
		if (m_newsFeedUI != null)
		{
			m_newsFeedUI.RegisterNormalizedFeed(identifier);
		}
	}
}
