/*
 * A team-screen slot that shows one flocker's level, prestige level and rarity stars, and sets
 * Animator parameters both on itself and on a separate content object. The parent
 * TeamManagerUIScene supplies that content object for the slot's m_index. SetData fills the slot
 * from a model and SetEmpty clears it. The m_empty and m_isValid flags they leave behind decide
 * whether AddUIState opens a details screen, opens a plain UI state, or does nothing. Pointer
 * events highlight the slot only while a FlockerDragElement exists in the scene.
 */
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Chimera.UI;

public class TeamSlot : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_level;
	[SerializeField]
	private TextMeshProUGUI m_prestigeLevel;
	[SerializeField]
	private RectTransform m_rectTransform;
	private Animator m_animator;
	[HideInInspector]
	public int m_UniqueId;

	private FlockerSharedGameData m_model;
	private bool m_isValid;
	public StringBoolAction m_Action;
	[SerializeField]
	private List<GameObject> m_rarityStars = new List<GameObject>();
	private TeamManagerUIScene m_teamManager;
	private TeamManagerUIScene teamManager
	{
		// Finds the first TeamManagerUIScene among the parents, including inactive ones, and
		// caches it on first use; indexing [0] throws if no parent has one.
		get{ return m_teamManager ?? (m_teamManager = GetComponentsInParent<TeamManagerUIScene>(true)[0]);}
	}
	private int m_index;
	private bool m_empty;
	public bool IsEmpty{get{return m_empty;}}

	private void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public RectTransform GetRectTransform()
	{
		return m_rectTransform;
	}

	/// <summary>
	/// A null flocker returns early, leaving m_empty, the stars, the level text and m_UniqueId as
	/// they were.
	/// </summary>
	public void SetData(FlockerSharedGameData flocker, int index)
	{
		m_index = index;
		m_model = flocker;
		m_isValid = m_model != null;

		// This runs after m_index is assigned because SetContentHighlight looks up the content
		// object by that index.
		SetHighlighted(false);
		if (!m_isValid)
		{
			return;
		}
		
		m_empty = false;

		// Shows the first RarityStars entries, so with five star objects and RarityStars 3, stars
		// 0 to 2 are active.
		for(int i= 0; i < m_rarityStars.Count; i++)
		{
			m_rarityStars[i].SetActive(i < m_model.BalancingData.RarityStars);
		}

		if(m_animator != null){
			m_animator.SetBool("Filled", true);
		}
		UpdateLevel();
		m_UniqueId = m_model.Data.UniqueId;
	}

	/// <summary>
	/// Reads m_model without a null check; SetData calls it only after confirming the model exists.
	/// </summary>
	public void UpdateLevel()
	{
		if(m_level != null){
			m_level.gameObject.SetActive(true);
			m_level.text = m_model.Level.ToString();
			// A prestige level of 2 shows "+2"; zero or less hides the prestige label.
			if(m_model.PrestigeLevel > 0)
			{
				m_prestigeLevel.text = "+" + m_model.PrestigeLevel.ToString();
				m_prestigeLevel.gameObject.SetActive(true);
			}
			else
			{
				m_prestigeLevel.gameObject.SetActive(false);
			}

			if (m_animator)
			{
				m_animator.SetBool("MaxLevel", m_model.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider, null));
			}
		}
	}

	/// <summary>
	/// For a valid model, this opens the state and fills FlockerDetailsUI with the model in its
	/// "Management" substate. Otherwise, each call adds another UIRootInvoker component to this
	/// object.
	/// </summary>
	public void AddUIState(string state)
	{
		if(m_empty){
			return;
		}

		if(m_isValid){
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().AddUiState(state, string.Empty, MenuAnimationTransition.None);

			FlockerDetailsUI details = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>().GetComponentInChildren<FlockerDetailsUI>();
			details.SetData(m_model);
			details.SetSubstate("Management");
		}
		else{
			UIRootInvoker uiRootInvoker = gameObject.AddComponent<UIRootInvoker>();
			uiRootInvoker.AddUiState(state);
		}
	}

	public void SetEmpty()
	{
		if(m_animator != null){
			m_animator.SetBool("Filled", false);
		}
		m_model = null;
		m_empty = true;
		m_isValid = false;
	}

	public void OnPointerEnter(BaseEventData pointerEvent)
	{
		// Highlighting happens only while a drag element exists, so plain hovering has no effect.
		if(FindObjectOfType<FlockerDragElement>() == null){
			return;
		}
		SetHighlighted(true);
	}

	public void OnPointerLeave(BaseEventData pointerEvent)
	{
		SetHighlighted(false);
	}

	public void SetHighlighted(bool highlight)
	{
		if(m_animator != null){
			m_animator.SetBool("Highlight", highlight);
		}

		SetContentHighlight(highlight);
	}

	public void SetContentHighlight(bool highlight)
	{
		GameObject content = teamManager.GetTeamSlotContent(m_index);
		if(content == null){
			return;
		}

		Animator animator = content.GetComponent<Animator>();
		if(animator != null){
			animator.SetBool("Nervous", highlight);
		}
	}

	public void SetContentBool(string propertyName, bool value)
	{
		GameObject content = teamManager.GetTeamSlotContent(m_index);
		if(content == null){
			return;
		}

		Animator animator = content.GetComponent<Animator>();
		if(animator != null){
			animator.SetBool(propertyName, value);
		}
	}

	public void SetContentTrigger(string propertyName)
	{
		GameObject content = teamManager.GetTeamSlotContent(m_index);
		if(content == null){
			return;
		}

		Animator animator = content.GetComponent<Animator>();
		if(animator != null){
			animator.SetTrigger(propertyName);
		}
	}

	public void SetContentWave(bool wave)
	{
		GameObject content = teamManager.GetTeamSlotContent(m_index);
		if(content == null){
			return;
		}

		Animator animator = content.GetComponent<Animator>();
		if(animator != null){
			animator.SetTrigger("Wave");
		}
	}
}
