/*
 * Shows the player's flockers as a scrolling list of slot proxies, with the selected team first
 * and every other flocker sorted after it, plus a count label measured against the current
 * inventory limit. SetData refreshes the label and the increase-size button, then starts a
 * coroutine that grows or shrinks the proxy list to the flocker count and gives each proxy its
 * flocker in sorted order. Each proxy receives the one RectangularVertexClipper built in Awake,
 * whose canvas rect Update rewrites every frame from the cull RectTransform. A stack pools full
 * InventoryFlockerSlot objects, taken with GetFlockerSlotFromPool and given back with
 * ReturnFlockerSlotToPool. The increase-size button sends a server request and refreshes the list
 * when it succeeds.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.Models;
using UnityEngine;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FlockerInventoryUI : MonoBehaviour 
{
    /// <summary>
    /// Full slots not in use, parented under m_poolRoot; the stack grows by one new instance
    /// whenever a slot is requested while it is empty.
    /// </summary>
    private Stack<InventoryFlockerSlot> m_flockerSlotPool = new Stack<InventoryFlockerSlot>();
    /// <summary>
    /// One proxy per flocker, kept in the order of GetSortedFlockerList, so proxy i shows the i-th
    /// sorted flocker.
    /// </summary>
    private List<InventoryFlockerSlotProxy> m_inventoryFlockerList = new List<InventoryFlockerSlotProxy>();


    public TeamManagerMainUI m_TeamManager;
    [SerializeField] private Transform m_flockerRoot;
    [SerializeField] private Transform m_poolRoot;
    [SerializeField] private GameObject m_flockerSlotPrefab;
    [SerializeField] private GameObject m_flockerSlotProxyPrefab;
    [SerializeField] private TeamManagerUIScrollRectHandler m_scrollHandler;
    [SerializeField] private TextMeshProUGUI m_InventorySizeLabel;

    [SerializeField] private GameObject m_increaseSizeButton;
    [SerializeField] private Canvas m_canvas;
    [SerializeField] private SeperatedAxisScrollRect m_seperatedAxisScrollRect;



    public GameObject m_NewMarker;
    public GameObject m_FusionMarker;
    public GameObject m_TeamMarker;

    /// <summary>
    /// Counts every slot instantiated for the pool; returning a slot does not change it.
    /// </summary>
    private int m_flockerPoolSize = 0;

    /// <summary>
    /// Passed to each proxy when it is created in GenerateInventorySlots, so it must already exist
    /// by then.
    /// </summary>
    private RectangularVertexClipper m_rectangularVertexClipper;
    [SerializeField] private RectTransform m_cullRectTransform;


    private void Awake()
    {
        // setup dynamic culling
        m_rectangularVertexClipper = new RectangularVertexClipper()
                 .SetClipContainer(m_seperatedAxisScrollRect)
                 .SetCanvas(m_canvas);
    }

    void Update()
    {
        //update as the scrollrect cliprect is expanding/shrinking with the view.
        m_rectangularVertexClipper.UpdateCanvasRect(m_cullRectTransform);
    }

    /// <summary>
    /// The inventory is read from DIContainer.Player on each call. Example: 37 flockers with a
    /// limit of 50 gives the label "37/50". The increase button is hidden once the inventory
    /// reports its maximum reached. Slot filling happens in the coroutine started here.
    /// </summary>
    public void SetData(bool softRefresh = false)
    {
        List<FlockerSharedDataObject> flockerListFromPlayer = DIContainer.Player.Inventory.Data.Flockers;
        bool inventoryIsMax = DIContainer.Player.Inventory.HasReachedInventoryMaximum(DIContainerBalancing.GlobalGamePlayValuesProvider);
        m_increaseSizeButton.SetActive(!inventoryIsMax);
        m_InventorySizeLabel.text = flockerListFromPlayer.Count.ToString() + "/" + DIContainer.Player.Inventory.GetCurrentInventoryLimit().ToString();
    
        StartCoroutine(FillFlockerSlots(softRefresh));
    }

    /// <summary>
    /// Adds or removes one proxy per loop pass until the proxy count equals the flocker count;
    /// nothing inside the loop yields, so it completes in a single step.
    /// </summary>
    public IEnumerator GenerateInventorySlots()
    {
        List<FlockerSharedGameData> flockerList = GetSortedFlockerList();

        int maxFlockersFirstIteration = flockerList.Count;

        while (flockerList.Count != m_inventoryFlockerList.Count)
        {

            if (m_inventoryFlockerList.Count < flockerList.Count)
            {
                // New proxies are parented under m_flockerRoot with worldPositionStays false, so
                // they take the layout's local placement, and they receive the shared clipper and
                // a reference back to this UI.
                GameObject go = Instantiate(m_flockerSlotProxyPrefab);
                go.transform.SetParent(m_flockerRoot, false);
                var slot = go.GetComponent<InventoryFlockerSlotProxy>();
                slot.DefaultInit(m_rectangularVertexClipper, this);
                m_inventoryFlockerList.Add(slot);
            }
            else if (m_inventoryFlockerList.Count > flockerList.Count)
            {
                // Surplus proxies are removed from the end, so lower indices keep their objects.
                // Example: 12 proxies and 10 flockers removes index 11, then index 10. SetEmpty
                // runs before Destroy, and Destroy only takes effect at the end of the frame.
                var slotToRemove = m_inventoryFlockerList[m_inventoryFlockerList.Count - 1];
                slotToRemove.SetEmpty();
                Destroy(slotToRemove.gameObject);
                m_inventoryFlockerList.RemoveAt(m_inventoryFlockerList.Count - 1);
            }
        }
        yield break; 
    }

    /// <summary>
    /// Waits for the proxy count to match, then fetches the sorted list again and assigns flocker i
    /// to proxy i. The indexing relies on the proxy list being at least as long as this list.
    /// </summary>
    private IEnumerator FillFlockerSlots(bool softRefresh = false)
    {
        yield return StartCoroutine(GenerateInventorySlots());

        List<FlockerSharedGameData> flockerList = GetSortedFlockerList();
        //Fill Flocker Slots
        for (int i = 0; i < flockerList.Count; i++)
        {
            m_inventoryFlockerList[i].SetData(flockerList[i]);
        }
        

        yield return null;       
    }
    
    static System.Comparison<FlockerSharedGameData> boh;
    /// <summary>
    /// Builds the display order: team members first, in SelectedFlockerList order, then the
    /// remaining inventory flockers sorted by CompareByNumberDescending. Example: selected ids [7,
    /// 3] and unselected flockers A and B give 7's flocker, then 3's flocker, then A and B in
    /// comparer order.
    /// </summary>
    private static List<FlockerSharedGameData> GetSortedFlockerList()
    {
        List<FlockerSharedGameData> selectedFlockerList = new List<FlockerSharedGameData>();
        List<FlockerSharedGameData> tempInventorySawedOffList = new List<FlockerSharedGameData>();

        // Items that are not a FlockerSharedGameData are skipped, and so are selected flockers,
        // which keeps team members from being listed twice.
        foreach (IInventoryItemSharedGameData inventoryItem in DIContainer.Player.Inventory.Items[InventoryItemType.Flocker])
        {
            FlockerSharedGameData flocker = inventoryItem as FlockerSharedGameData;
            if (flocker != null)
            {
                if (DIContainer.Player.SelectedFlockerList.Contains(flocker.Data.UniqueId))
                {
                    continue;
                }

                tempInventorySawedOffList.Add(flocker);
            }
        }

        foreach (int flockerId in DIContainer.Player.SelectedFlockerList)
        {
            FlockerSharedGameData flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerId);
            selectedFlockerList.Add(flocker);
        }

        // List.Sort is not stable, so flockers the comparer ranks as equal can change places
        // between refreshes.
        tempInventorySawedOffList.Sort((birdX, birdY) => FlockerSharedGameData.CompareByNumberDescending(birdX, birdY, DIContainerLogic.RequirementService, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider));
        selectedFlockerList.AddRange(tempInventorySawedOffList);
        return selectedFlockerList;
    }

    public void ActivateInventory(bool activate)
    {
    }

    public void CancelDrag()
    {
        m_scrollHandler.CancelDrag();
    }

    public void OnIncreaseInventorySizeClicked()
    {
        StartCoroutine(IncreaseInventorySizeOnServer());
    }

    /// <summary>
    /// DIContainerWeb.IsRequestRunningOnServer is a shared guard: a click while any request is
    /// running does nothing, and both return paths after the flag is set clear it again.
    /// </summary>
    private IEnumerator IncreaseInventorySizeOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        DIContainerWeb.IsRequestRunningOnServer = true;

        InventoryIncreaseSharedDataObject increaseResult = null;
        // The callback stores the result, and the loop checks once per frame until it is non-null.
        DIContainerWeb.LogicLayer.IncreaseInventoryLimit(result => increaseResult = result);
        while (increaseResult == null)
        {
            yield return null;
        }

        // When GetAndHandleServerErrors returns false, the request ends with no change to the
        // player.
        if (!DIContainerWeb.GetAndHandleServerErrors(increaseResult.ServerError))
        {
            DIContainerWeb.IsRequestRunningOnServer = false;
            yield break;
        }

        // A non-None Error is only logged: the limit stays as it was and the list is not
        // refreshed.
        if (increaseResult.Error != InventoryIncreaseError.None)
        {
            DIContainer.Logger.Log(GetType(), "Inventory limit not raised: " + increaseResult.Error);
        }
        else
        {
            // The changes are applied to the local player first, so the hard-currency display and
            // SetData then read the new values, and the label shows the raised limit.
            increaseResult.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
            DIContainer.Logger.Log(GetType(), "Inventory limit raised to " + increaseResult.NewLimit);
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUIElement("CurrenciesDisplay.item_currency_hard");
            SetData(true);
        }

        DIContainerWeb.IsRequestRunningOnServer = false;
    }

    /// <summary>
    /// Searches the proxies one by one for the flocker's UniqueId. Returns that proxy's FullSlot,
    /// or null when no proxy holds the id.
    /// </summary>
    public InventoryFlockerSlot GetSlotforFlockeRwithUID(int uid)
    {
        foreach (InventoryFlockerSlotProxy slot in m_inventoryFlockerList)
        {
            var flocker = slot.GetFlocker();
            if (flocker.Data.UniqueId == uid)
            {
                return slot.FullSlot;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns false at once for null, for a flocker at level 1 or below with at most three stars,
    /// and for crystals. Otherwise the threshold is half the average of the three highest team
    /// levels, with 1 added to their sum. Example: team levels 10, 20, 30, 40 keep 20, 30 and 40; 1
    /// + 90 = 91; 91 / 3 ≈ 30.33; halved gives 15.17, floored to 15; a level 15 flocker returns
    /// true.
    /// </summary>
    public bool IsFlockerInTopPercent(FlockerSharedGameData flocker, float percent)
    {
        if (flocker == null || (flocker.Level <= 1 && flocker.BalancingData.RarityStars <= 3) || flocker.IsCrystal(DIContainerLogic.RequirementService)) 
            return false;

        var levels = new List<int>();
        foreach (int flockerId in DIContainer.Player.SelectedFlockerList)
        {
            FlockerSharedGameData f = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, flockerId);
            if(f != null)
                levels.Add(f.Level);
        }
        levels.Sort();
        // After the ascending sort, everything but the last three is removed, which keeps the
        // three highest levels; with three or fewer, all are kept.
        levels.RemoveRange(0, Mathf.Max(0, levels.Count - 3));
        int sumOfLevels = 1; //Inlcude leader level +1
        foreach (var level in levels)
        {
            sumOfLevels += level;
        }
        sumOfLevels = Mathf.FloorToInt(0.5f*((float)sumOfLevels / (float)levels.Count));

        return flocker.Level >= sumOfLevels;
    }

    /// <summary>
    /// Creates one slot on demand when the stack is empty. The popped slot is still parented under
    /// m_poolRoot until the caller moves it.
    /// </summary>
    public InventoryFlockerSlot GetFlockerSlotFromPool()
    {
        if (m_flockerSlotPool.Count <= 0)
        {
            GameObject go = Instantiate(m_flockerSlotPrefab);
            go.transform.SetParent(m_poolRoot, false);
            InventoryFlockerSlot newFullFlockerSlot = go.GetComponent<InventoryFlockerSlot>();
            m_flockerSlotPool.Push(newFullFlockerSlot);
            m_flockerPoolSize++;
        }

        InventoryFlockerSlot flockerSlot = m_flockerSlotPool.Pop();
        
        return flockerSlot;
    }

    /// <summary>
    /// Null is ignored. The slot is pushed back and moved under m_poolRoot so it leaves the visible
    /// layout.
    /// </summary>
    public void ReturnFlockerSlotToPool(InventoryFlockerSlot fullFlockerSlot)
    {
        if (fullFlockerSlot == null)
        {
            return;
        }

        m_flockerSlotPool.Push(fullFlockerSlot);
        fullFlockerSlot.transform.SetParent(m_poolRoot, false);
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later changes and can alter it.
    /// </summary>
    public List<InventoryFlockerSlotProxy> GetFlockerSlots()
    {
        return m_inventoryFlockerList;
    }

    public void ResetScroll()
    {
        // In ScrollRect's normalized coordinates, (0, 0) is the bottom-left of the scrollable
        // content.
        m_seperatedAxisScrollRect.normalizedPosition = new Vector2(0, 0);
    }

}
