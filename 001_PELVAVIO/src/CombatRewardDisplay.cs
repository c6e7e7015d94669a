/*
 * Drives one reward slot on a combat reward screen. The slot holds either a flocker or an
 * inventory item, plus an amount, and updates its stars, text, particle material and item
 * sub-displays from them. A caller passes in the 3D object rendered for the slot through
 * SetRenderedGameObject. PlayActivateItem and WaitTillFinishedOpen then drive the Animator on that
 * object's parent. ShowFlockerDetails does nothing until SetContainedFlocker has stored a non-null
 * flocker.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using System.Linq;

public class CombatRewardDisplay : MonoBehaviour
{
	[SerializeField] private List<RawImage> m_rawImages;
	[SerializeField] private TMPro.TextMeshProUGUI m_amountText;
	private FlockerSharedGameData m_containedFlocker;
	private int m_index;
	[SerializeField] private List<GameObject> m_qualityStars = new List<GameObject>();
	private GameObject m_renderedGameObject;
	private int m_amountValue;
	[SerializeField] private GameObject m_particleSystem;
	[SerializeField] private List<BirdTypeMaterialMapping> m_materialMappings = new List<BirdTypeMaterialMapping>();
	[SerializeField] private List<PELVAVIO.Client.Loot.BasicUIItemDisplay> m_basicUiItemDisplays = new List<PELVAVIO.Client.Loot.BasicUIItemDisplay>();
	private PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData m_item;
	private Animator m_animator;
	private Animator m_renderedObjectAnimator;
	private GameObject m_renderedFlockerGameObject;

	public string ContentType { get; set; }

	void Awake()
	{
		m_animator = GetComponent<Animator>();
	}

	public void SetContainedFlocker(FlockerSharedGameData flocker)
	{
		m_containedFlocker = flocker;
		if (m_containedFlocker == null)
			return;
		for (int i = 0; i < m_qualityStars.Count; i++)
		{
			// Star i is shown only when the rarity exceeds i, so a rarity of 3 with five star
			// slots lights indexes 0 to 2.
			m_qualityStars[i].SetActive(m_containedFlocker.BalancingData.RarityStars > i);
		}

		if (m_amountText != null)
			m_amountText.text = m_containedFlocker.Level.ToString("0");

		ContentType = "flocker";
		foreach (BirdTypeMaterialMapping mapping in m_materialMappings)
		{
			// The match ignores case and the first matching mapping wins. If nothing matches, the
			// particle material is left as it was.
			if (mapping.m_BirdType.ToLower().Equals(flocker.BalancingData.BirdType.ToLower()))
			{
				ParticleSystemRenderer particleSystem = m_particleSystem.GetComponent<ParticleSystemRenderer>();
				particleSystem.material = mapping.m_Material;
				break;
			}
		}
	}

	public void SetContainedItems(List<PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData> content)
	{
		for (int i = 0; i < m_basicUiItemDisplays.Count; i++)
		{
			// For example, with 2 items and 4 displays, displays 2 and 3 are hidden. Items beyond
			// the number of displays are never shown.
			if (i >= content.Count)
			{
				m_basicUiItemDisplays[i].gameObject.SetActive(false);
				continue;
			}
			m_basicUiItemDisplays[i].gameObject.SetActive(true);
			m_basicUiItemDisplays[i].SetItem(content[i]);
		}
	}

	public FlockerSharedGameData GetContainedBird()
	{
		return m_containedFlocker;
	}

	public void SetItem(PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData item)
	{
		m_item = item;
	}
	public PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData GetItem()
	{
		return m_item;
	}

	public void ShowFlockerDetails()
	{
		if (m_containedFlocker == null)
			return;
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>()
			.AddUiState("FlockerDetails", string.Empty, MenuAnimationTransition.None);
		FlockerDetailsUI flockerDetailsUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>()
			.GetComponentInChildren<FlockerDetailsUI>();
		flockerDetailsUi.SetRewardData(m_containedFlocker);
		flockerDetailsUi.SetSellable(false);
		flockerDetailsUi.SetSubstate("Gacha");
	}

	public RawImage GetImage(int index)
	{
		// Only the upper bound is checked, so a negative index still throws.
		if (index >= m_rawImages.Count)
			return null;

		return m_rawImages[index];
	}

	public void SetAmount(int amount)
	{
		m_amountValue = amount;
		if (m_amountText)
		{
			m_amountText.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat(m_amountValue);
		}
	}

	public void PlayActivateItem()
	{
		if (m_renderedGameObject)
		{
			Animator animator = m_renderedGameObject.transform.parent.GetComponent<Animator>();
			if (animator)
			{
				animator.SetTrigger("Active");
				// Update(0) makes the animator consume the trigger at once, so resetting it right
				// after does not cancel it and keeps it from firing again later.
				animator.Update(0);
				animator.ResetTrigger("Active");
			}
		}
	}

	public IEnumerator WaitTillFinishedOpen()
	{
		if (m_animator)
		{
			m_animator.SetTrigger("Present");
			if (m_renderedObjectAnimator != null)
			{
				m_renderedObjectAnimator.SetTrigger("Present");
			}
			// Waits one frame at a time until the "Presentation" layer reaches the "Visible"
			// state. Without an Animator the coroutine ends at once.
			while (!m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Presentation")).IsName("Visible"))
			{
				yield return null;
			}
		}
	}

	public void SetRenderedGameObject(int index, GameObject renderedGameObject, GameObject renderedFlockerGameObject)
	{
		m_index = index;
		m_renderedGameObject = renderedGameObject;
		m_renderedFlockerGameObject = renderedFlockerGameObject;
		if (m_renderedGameObject != null)
		{
			// A null object keeps the animator cached from an earlier call, which
			// WaitTillFinishedOpen would still trigger.
			m_renderedObjectAnimator = m_renderedGameObject.transform.parent.GetComponent<Animator>();
		}
	}

	public GameObject GetRenderedGameObject()
	{
		return m_renderedGameObject;
	}

	public int GetAmount()
	{
		return m_amountValue;
	}
}
