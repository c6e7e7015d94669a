/*
 * Turns a currency pickup on the map into credited currency. SetItem caches both tagged cameras
 * and subscribes to UIRoot state changes. A click, or a timer, starts ResolveCollection by name.
 * That coroutine hides the pickup, loads a UI copy of the item at the pickup's screen position and
 * tweens it onto the matching entry of the currencies display. FinalizeCollection adds the item's
 * value to the player's inventory once, guarded by m_appliedToCurrencyUpdate, and removes the
 * objects. A UI state change, disabling or destroying the pickup also finalizes it, so the value
 * is not lost when the flight is cut short.
 */
using Chimera.Library.Components;
using Chimera.UI;
using System.Collections;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using Bellanor.UI;

public class CurrencyMapItemDisplay : BaseItemAsset
{
	// PRIVATE
	private IInventoryItemSharedGameData m_item;
	private Animator m_animator;
	private Camera m_sceneCam;
	private Camera m_UICam;
    [SerializeField]
    private GameObject m_assetRoot;

    // PRIVATE
    private BaseItemAsset m_itemAsset;
    private bool m_appliedToCurrencyUpdate;
    [SerializeField]
    private float m_autoCollectTime = 5f;
    [SerializeField]
    protected float m_collectionRadius = 20f;

    public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
	{
		// Objects tagged MainCamera and UICamera must both exist when SetItem runs; the pickup's
		// world position is later converted through both cameras.
		m_sceneCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		m_UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

		m_item = item;
		m_animator = GetComponent<Animator>();
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // OnDestroy removes this handler again, so the UIRoot does not keep calling a destroyed
        // pickup.
        uiRoot.StateChanged += OnUIStateChanged;
		return this;
	}

    /// <summary>
    /// Any UI state change credits the item at once and removes the pickup instead of letting it
    /// fly.
    /// </summary>
    private void OnUIStateChanged( string oldState, string newState )
    {
        FinalizeCollection();

        Destroy(gameObject);
    }

    public void OnDisable()
    {
        FinalizeCollection();
    }

    public override void	OnDestroy()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        uiRoot.StateChanged -= OnUIStateChanged;
        if ( m_resolved )
            return;

        FinalizeCollection();

        base.OnDestroy();
    }

    public override IEnumerator ResolveCollection()
    {
        if (m_resolved)
            yield break;
        // The flag is set before the first yield, so a second start, for example from a nearby
        // click and the timer, exits right away.
        m_resolved = true;

        //hide everything, otherwise it plays the shine animation while flying towards the value display
	    foreach (Transform child in transform)
	    {
		    child.gameObject.SetActive(false);
	    }

		yield return StartCoroutine(FlyToCurrenciesDisplay());

		Destroy(gameObject);
	}

    public override IEnumerator ResolveCollectionDelayedManagedByItem()
    {
        // After m_autoCollectTime seconds (5 by default) the pickup collects itself; it also waits
        // while a DialogSequence state is showing.
        yield return new WaitForSeconds(m_autoCollectTime);

        //wait for dialog to finish
        UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (root != null && root.CurrentState.Equals("DialogSequence"))
        {
            yield return new WaitWhile(() => root.CurrentState.Equals("DialogSequence"));
        }

        // The coroutine is started by name so that StopCoroutine("ResolveCollection") in
        // FinalizeCollection can stop it.
        yield return StartCoroutine("ResolveCollection");
    }

    public override void OnClicked()
    {
        base.OnClicked();
        //If player clicks on me, then he also gets the pickups near to me!
        BaseItemAsset[] scenePickups = GameObject.FindObjectsOfType<BaseItemAsset>();
        foreach (var scenePickup in scenePickups)
        {
            float distance = Vector3.Distance(scenePickup.transform.position, transform.position);
            if (distance < m_collectionRadius)
            {
                scenePickup.InvokeResolveCollection();
            }
        }

    }

    private IEnumerator FlyToCurrenciesDisplay()
	{
		// If there is no UI version of the item, or no value display for its NameId, the flight is
		// skipped.
		m_itemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(m_item, ItemVisualizationType.UI);
		if (m_itemAsset == null)
			yield break;

		BaseUIElement currencyBaseUIElement = (MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>() as UIRoot).GetUIElementForState("CurrenciesDisplay");
		UICurrenciesElement currenciesElement = currencyBaseUIElement.GetComponent<UICurrenciesElement>();
		GameObject floatingRewardRoot = currenciesElement.GetValueObjectForSubstate(m_item.ItemBalancing.NameId);
		if(floatingRewardRoot == null)
			yield break;

		m_itemAsset.transform.SetParent(currenciesElement.transform);
		m_itemAsset.transform.localScale = Vector3.one;

		Canvas canvas = currenciesElement.GetComponent<Canvas>();
		// World position goes to viewport (0..1), is divided by the canvas scale and is then
		// mapped to the UI camera's screen. For example, viewport (0.5, 0.5) with scale 2 becomes
		// (0.25, 0.25) before the screen mapping.
		Vector3 pos = m_sceneCam.WorldToViewportPoint(transform.position);
		pos = pos / canvas.scaleFactor;
		pos = m_UICam.ViewportToScreenPoint(pos);
		pos.z = 0;

		RectTransform rectTrans = m_itemAsset.GetComponent<RectTransform>();

		// Anchors at the lower-left corner make anchoredPosition count from the parent's
		// lower-left, matching the screen coordinates above.
		rectTrans.anchorMin = Vector2.zero;
		rectTrans.anchorMax = Vector2.zero;
		rectTrans.anchoredPosition = pos;
		rectTrans.localPosition = new Vector3(rectTrans.localPosition.x, rectTrans.localPosition.y, 0);
		yield return StartCoroutine(StartTweenDelayed(rectTrans, floatingRewardRoot.GetComponent<RectTransform>(), m_item));

        if (m_itemAsset)
            GameObject.Destroy(m_itemAsset.gameObject);
    }

	private IEnumerator StartTweenDelayed(RectTransform from, RectTransform to, IInventoryItemSharedGameData itemID)
	{
		// Positions are read one frame after the UI asset has been placed.
		yield return null;
		Vector3 vFrom = from.transform.localPosition;
		Vector3 vTo = to.transform.localPosition;



		vFrom.z = 0;
		vTo.z = 0;

		from.transform.localPosition = vFrom;
		to.transform.localPosition = vTo;


		// The UI asset must carry a CHMotionTween; it runs in Duration timing from the asset to
		// the value display.
		var tween = from.gameObject.GetComponent<CHMotionTween>();

		tween.m_StartTransform = from;
		tween.m_StartOffset = Vector3.zero;
		tween.m_Timing = CHMotionTween.TimingTypes.Duration;

		tween.m_EndTransform = to;
		tween.m_EndOffset = Vector3.zero;

		tween.Play();

		if (m_itemAsset != null)
		{
			Animator anim = m_itemAsset.GetComponent<Animator>();
			if (anim != null)
			{
				// IsCurrency is set one frame before the Collect trigger fires.
				anim.SetBool("IsCurrency", true);
				yield return null;
				anim.SetTrigger("Collect");
			}
		}

		// The coroutine polls each frame until the tween ends and then credits the value.
		while (tween.IsPlaying == true)
		{
			yield return null;
		}
        FinalizeCollection();

    }

    public override void FinalizeCollection()
    {
        base.FinalizeCollection();

        // The StopCoroutine by name halts a running ResolveCollection. Destroy takes effect at
        // frame end, so the crediting below still runs.
        StopCoroutine("ResolveCollection");

        IInventoryItemSharedGameData playerItem = null;
        GameObject.Destroy(gameObject);

        // FinalizeCollection can be reached from the tween end, OnDisable, OnDestroy and UI state
        // changes. Only the first of these credits the value.
        if (m_appliedToCurrencyUpdate)
            return;

        m_appliedToCurrencyUpdate = true;
        if (!DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, m_item.ItemBalancing.NameId, out playerItem))
        {
            DIContainerLogic.InventoryService.AddItem(DIContainer.Player.Inventory, m_item, out playerItem);
        }
        playerItem.ItemValue += m_item.ItemValue;
        // Only the currencies display entry for this item's NameId is refreshed.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + m_item.ItemBalancing.NameId);

        if (m_itemAsset)
			GameObject.Destroy(m_itemAsset.gameObject);
    }

    /// <summary>
    /// Credits the inventory directly with no flight. It sets m_appliedToCurrencyUpdate, so a
    /// later FinalizeCollection does not add the value again.
    /// </summary>
    public override void InstantResolveCollection()
    {
        IInventoryItemSharedGameData playerItem = null;
        m_appliedToCurrencyUpdate = true;
        if (!DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, m_item.ItemBalancing.NameId, out playerItem))
        {
            DIContainerLogic.InventoryService.AddItem(DIContainer.Player.Inventory, m_item, out playerItem);
        }
        playerItem.ItemValue += m_item.ItemValue;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay." + m_item.ItemBalancing.NameId);

        if (m_itemAsset != null)
            GameObject.Destroy(m_itemAsset.gameObject);

        // Only the visual root is destroyed here before the base resolution runs.
        GameObject.Destroy(m_assetRoot);
        base.InstantResolveCollection();
    }

    // PUBLIC
    public override IInventoryItemSharedGameData GetItem()
	{
		return m_item;
	}
}
