/*
 * Shows a dropped item on the map and, when it is collected, swaps it for a UI copy that starts at
 * the item's screen position. SetItem stores the item and the animator and finds the main and UI
 * cameras; it returns null when no object is tagged MainCamera. ResolveCollection runs once per
 * object. It builds the UI asset through the item asset factory, parents it under the currencies
 * display when one is found, and places it over the item on screen. It then hides this object's
 * children, waits for the UI asset's own collection and destruction, and destroys this object.
 */
using System.Collections;

using Chimera.AssetManagement;
using Chimera.UI;

using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

using PELVAVIO.Client.Loot;
using Bellanor.UI;

public class BasicMapItemDisplay : BaseItemAsset
{
	[SerializeField]
	private GameObject m_assetRoot = null;

    [SerializeField]
	protected float m_autoCollectTime = 5.0f;

    /// <summary>
    /// World-space distance used by OnClicked; every map item closer than this to the clicked one
    /// is collected along with it.
    /// </summary>
    [SerializeField]
	protected float m_collectionRadius = 20.0f;

    protected IInventoryItemSharedGameData m_item = null;

    protected Animator m_animator = null;

    protected Camera m_sceneCam = null;
    protected Camera m_UICam = null;

	public override BaseItemAsset SetItem(IInventoryItemSharedGameData item)
    {
        m_item = item;

        m_animator = GetComponent<Animator>();

        GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
        if (cam == null)
        {
            return null;
        }

        m_sceneCam = cam.GetComponent<Camera>();
        m_UICam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

        return this;
    }

    public override IEnumerator ResolveCollection()
    {
        // m_resolved blocks a second run, for example when an item is reached both by its own
        // timer and by a neighbour's click.
        if (m_resolved)
        {
            yield break;
        }
        m_resolved = true;

        BaseItemAsset uiItemAsset = DIContainer.ItemAssetFactory.LoadItemAsset(m_item, ItemVisualizationType.UI);

        // check if parent transform form ui has been assigned
        Canvas canvas = null;

		BaseUIElement currencyBaseUIElement = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().GetUIElementForState ("CurrenciesDisplay");
		if(currencyBaseUIElement != null)
		{
			UICurrenciesElement currenciesElement = currencyBaseUIElement.GetComponent<UICurrenciesElement>();			

	        if(currenciesElement != null)
			{
				uiItemAsset.transform.SetParent(currenciesElement.transform);
	            uiItemAsset.transform.localScale = Vector3.one;

	           	canvas = currenciesElement.GetComponent<Canvas>();
	        }
		}

        // perform center perspective camera to pos ui
        Vector3 pos = m_sceneCam.WorldToViewportPoint(transform.position) / (canvas != null ? canvas.scaleFactor : 1.0f);
        // The item's viewport point, divided by the canvas scale factor when the currencies canvas
        // was found, is turned into UI-camera screen pixels; z is dropped so the asset sits on the
        // canvas plane.
        pos = m_UICam.ViewportToScreenPoint(pos);
        pos.z = 0;

        RectTransform rectTrans = uiItemAsset.GetComponent<RectTransform>();
        // Anchoring both corners at zero makes anchoredPosition measure from the parent's
        // bottom-left corner, which lines up with screen coordinates.
        rectTrans.anchorMin = Vector2.zero;
        rectTrans.anchorMax = Vector2.zero;
        rectTrans.anchoredPosition = pos;
        rectTrans.localPosition = new Vector3(rectTrans.localPosition.x, rectTrans.localPosition.y, 0);

        // deactivate childs (models)

        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }

        yield return StartCoroutine(uiItemAsset.ResolveCollection());

        // A destroyed Unity object compares equal to null, so this loop waits until the UI asset
        // has removed itself.
        while (uiItemAsset != null)
        {
            yield return null;
        }

        Destroy(gameObject);
    }

	public override IEnumerator ResolveCollectionDelayedManagedByItem()
	{
		yield return new WaitForSeconds (m_autoCollectTime);

		UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

		// After the delay, collection is held back for as long as the UI stays in the
		// DialogSequence state.
		if(root != null && root.CurrentState.Equals("DialogSequence"))
		{
			yield return new WaitWhile(() =>
			{
				return root.CurrentState.Equals("DialogSequence");
			});
		}
			
		yield return StartCoroutine (ResolveCollection());
	}

    public override void OnClicked()
    {
        base.OnClicked();

        BasicMapItemDisplay[] items = FindObjectsOfType<BasicMapItemDisplay>();
        foreach (BasicMapItemDisplay item in items)
        {
            if (Vector3.Distance(item.transform.position, transform.position) < m_collectionRadius)
            {
                item.StartCoroutine(item.ResolveCollection());
            }
        }
    }

    public override void FinalizeCollection()
    {
        base.FinalizeCollection();

        Destroy (gameObject);
    }

	public override IInventoryItemSharedGameData GetItem ()
	{
		return m_item;
	}
}
