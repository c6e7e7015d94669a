/*
 * Shows loot rewards as UI counters in three groups: coins, eggs and everything else. Each group
 * has one display asset under m_RewardDisplayRoot. GetParentObjectForLoot creates it for the first
 * item of that group and reuses it afterwards. AddElement places a new icon at the screen point of
 * a world transform and tweens it to its group's display, after which UpdateAmount adds the item's
 * value to the group's running total. SetLootFromPreviousCombat updates the displays and totals at
 * once, with no flight. Clear destroys the children of both roots; it does not touch the cached
 * display fields or the totals.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class VisualLootManager : MonoBehaviour
{
    /// <summary>
    /// Parent of the per-group counter displays.
    /// </summary>
    [SerializeField]
    private Transform m_RewardDisplayRoot;

    /// <summary>
    /// Parent of the icons while they fly to their counters.
    /// </summary>
    [SerializeField]
    private Transform m_FloatingRewardRoot;

    private List<GameObject> m_uiLootIcons = new List<GameObject>();

    /// <summary>
    /// One cached display per group, set by GetParentObjectForLoot for the first item of that
    /// group.
    /// </summary>
    private BaseItemAsset m_coinDisplay;
	private BaseItemAsset m_chestDisplay;
	private BaseItemAsset m_eggDisplay;
	private BaseItemAsset m_specialDisplay;

	/// <summary>
	/// Running totals per group. UpdateAmount only ever adds to them.
	/// </summary>
	private int m_coinAmount;
	private int m_eggAmount;
	private int m_specialAmount;

	/// <summary>
	/// Flight time of each icon, in seconds.
	/// </summary>
	[SerializeField]
	private float m_lootAnimationDuration = 0.4f;

	private void Start()
    {
		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<VisualLootManager>();
        }
    }

	public void AddElement(IInventoryItemSharedGameData item, Transform trans)
	{
		// Safety check!
		if (gameObject == null)
		{
			return;
		}

		var cam = Camera.main;
		// The world position is mapped through Camera.main, and the camera tagged "UICamera" maps
		// it back to screen space.
		var ui_cams = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

		if (cam == null)
		{
			return;
		}

		BaseItemAsset loot = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);

		if (loot != null)
		{
			loot.transform.SetParent(m_FloatingRewardRoot);
			loot.transform.localScale = Vector3.one;

			Canvas canv = this.gameObject.GetComponent<Canvas>();

			// Viewport coordinates are divided by the canvas scale factor before conversion. For
			// example, a point at the view centre gives (0.5, 0.5), which becomes (0.25, 0.25) at
			// scale factor 2 and is then turned into a UI-camera screen point.
			Vector3 pos = cam.WorldToViewportPoint(trans.position) / canv.scaleFactor;
			pos = ui_cams.ViewportToScreenPoint(pos);

			// we don't need a z
			pos.z = 0f;		

			RectTransform rectTrans = loot.GetComponent<RectTransform>();
			rectTrans.anchoredPosition = pos;


			// For the first item of a group, a second asset is loaded and becomes that group's
			// display, while `loot` stays as the flying icon.
			BaseItemAsset destination = GetParentObjectForLoot(item, loot, rectTrans);
		
			if (destination == null)
			{
				Debug.LogError("target go is null");
			}


			Chimera.UI.UIRoot rootui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<Chimera.UI.UIRoot>();
			// The coroutine runs on UIRoot, not on this component.
			rootui.StartCoroutine(this.StartTweenDelayed(rectTrans, destination.GetComponent<RectTransform>(), item));
		}
	}

	public void SetLootFromPreviousCombat(List<PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatParticipantSharedDataObject> defeatedParticipants, List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> chestLoot, List<PELVAVIO.Shared.vLatest.Generic.LootDropResult> additionalLoot)
	{
		var rewards = new List<IInventoryItemSharedGameData>();

		// Participants without loot are skipped. The chest and additional lists may be null.
		foreach (var defeatedParticipant in defeatedParticipants)
		{
			if (defeatedParticipant.Loot == null)
			{
				continue;
			}

			rewards.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(defeatedParticipant.Loot, false, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot));
		}

		if (chestLoot != null)
		{
			rewards.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(chestLoot, false, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot));
		}

		if (additionalLoot != null)
		{
			rewards.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(additionalLoot, false, PELVAVIO.Shared.vLatest.Generic.EquipmentSource.Loot));
		}

		foreach (var reward in rewards)
		{
			var itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(reward, ItemVisualizationType.UI);
			if (itemAsset != null)
			{
				var rectTrans = itemAsset.GetComponent<RectTransform>();
				var destination = GetParentObjectForLoot(reward, itemAsset, rectTrans);

				// Totals and counter text are updated immediately, and the display's Show and
				// UpdateValue triggers fire if it has an Animator.
				UpdateAmount(destination.gameObject, reward);

				if (destination.gameObject.GetComponent<Animator>() != null)
				{
					destination.gameObject.GetComponent<Animator>().SetTrigger("Show");
					destination.gameObject.GetComponent<Animator>().SetTrigger("UpdateValue");
				}
			}
		}
	}


	#region Tween To Parent


	private BaseItemAsset GetParentObjectForLoot(IInventoryItemSharedGameData itemID, BaseItemAsset itemAsset, RectTransform rectTrans)

	{
		BaseItemAsset ret = null;

		// Special cases ==========================================================================================
		if(itemID.ItemAssetName.ToLower().Contains("coin") && m_coinDisplay == null || itemID.ItemAssetName.ToLower().Contains("egg") && m_eggDisplay == null || m_specialDisplay == null && (!itemID.ItemAssetName.ToLower().Contains("coin") && !itemID.ItemAssetName.ToLower().Contains("egg")))
		{
			// Loads a fresh asset to serve as the group display, parented without keeping its
			// world position.
			itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(itemID, ItemVisualizationType.UI);
			itemAsset.transform.SetParent(m_RewardDisplayRoot, false);
			itemAsset.transform.localScale = Vector3.one;

			LayoutRebuilder.MarkLayoutForRebuild(rectTrans);
			LayoutRebuilder.MarkLayoutForRebuild(itemAsset.GetComponent<RectTransform>());
		}

		// "coin" is tested before "egg", so a name containing both counts as coin, here and in
		// UpdateAmount.
		if(itemID.ItemAssetName.ToLower().Contains("coin"))
		{
			if(m_coinDisplay == null)
			{
				m_coinDisplay = itemAsset;
			}
			ret = m_coinDisplay;
		}
		else if(itemID.ItemAssetName.ToLower().Contains("egg"))
		{
			if (m_eggDisplay == null)
			{
				m_eggDisplay = itemAsset;
			}
			ret = m_eggDisplay;
		}
		else
		{
			if(m_specialDisplay == null)
			{
				m_specialDisplay = itemAsset;
			}
			ret = m_specialDisplay;
		}
		return ret;
	}

	private IEnumerator StartTweenDelayed(RectTransform from, RectTransform to, IInventoryItemSharedGameData itemID)
	{
		// Waits one frame before reading positions, after the layout rebuilds marked in
		// GetParentObjectForLoot were requested.
		yield return null;
		Vector3 vFrom = from.transform.localPosition;
		Vector3 vTo = to.transform.localPosition;
		vFrom.z = 0;
		vTo.z = 0;
		from.transform.localPosition = vFrom;
		to.transform.localPosition = vTo;


		// The icon's prefab must carry a CHMotionTween. With both offsets zero, the tween moves
		// the icon exactly from its start to the display.
		CHMotionTween tween = from.gameObject.GetComponent<CHMotionTween>();
		tween.m_StartTransform = from;
		tween.m_StartOffset = Vector3.zero;
		tween.m_DurationInSeconds = m_lootAnimationDuration;
		tween.m_Timing = CHMotionTween.TimingTypes.Duration;
		tween.m_EndTransform = to;
		tween.m_EndOffset = Vector3.zero;
		tween.Play();

		// Polls once per frame until the tween ends; then the icon is destroyed and the counter
		// updated.
		while (tween.IsPlaying)
		{
			yield return null;
		}

		Destroy(from.gameObject);
		if (to.gameObject.GetComponent<Animator>() != null)
		{
			to.gameObject.GetComponent<Animator>().SetTrigger("Show");
			to.gameObject.GetComponent<Animator>().SetTrigger("UpdateValue");
		}
		UpdateAmount(to.gameObject, itemID);
	}

	/// <summary>
	/// Adds the item's value to its group total and writes the total into every child text named
	/// "Value". Chests count under special, the counter they fly to.
	/// </summary>
	private void UpdateAmount(GameObject go, IInventoryItemSharedGameData itemID)
	{
		var texts = go.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
		int currentAmount = 0;

		if(itemID.ItemAssetName.ToLower().Contains("coin"))
		{
			m_coinAmount += itemID.ItemValue;
			currentAmount = m_coinAmount;

		}
		else if (itemID.ItemAssetName.ToLower().Contains("egg"))
		{
			m_eggAmount += itemID.ItemValue;
			currentAmount = m_eggAmount;

		}
		else
		{
			m_specialAmount += itemID.ItemValue;
			currentAmount = m_specialAmount;
		}

		foreach (TMPro.TextMeshProUGUI text in texts)
		{
			// Only texts named exactly "Value" receive the total.
			if(text.name== "Value")
			{
				text.text = currentAmount.ToString();
			}
		}
	}

	public void Clear()
	{
		// Destroys the children of both roots. The cached display fields and the totals keep their
		// values.
		foreach (Transform child in m_RewardDisplayRoot)
		{
			GameObject.Destroy(child.gameObject);
		}

		foreach (Transform child in m_FloatingRewardRoot)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	#endregion //Tween To Parent

}
