/*
 * Screen listing every scout boost perk, one row per perk, scrolled to the row matching the
 * player's level. The first time the screen opens, Init collects and sorts the perk data and
 * creates one row per perk. On every open, UpdateData gives each row its perk and centers the
 * current row. m_perkList and m_perkBalancingList stay parallel, so row i always shows perk i.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using UnityEngine;
using UnityEngine.UI;

public class ScoutsUI : BaseUIScene
{    
    [SerializeField] private Transform m_perkRoot;
    [SerializeField] private GameObject m_perkPrefab;
    [SerializeField] private ScrollRect m_scrollRect;

    /// <summary>
    /// Guards Init so rows are created only once, however often the screen is opened.
    /// </summary>
    private bool initalized = false;
    private List<ScoutPerkBlind> m_perkList = new List<ScoutPerkBlind>();
    private List<PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData> m_perkBalancingList = new List<PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData>();
    /// <summary>
    /// Level cap used to turn the player level into a row index; Init sets it from
    /// GetMaxPlayerLevel, which gives 30.
    /// </summary>
    private int m_maxPlayerLevel = 30;

    /// <summary>
    /// Init must run before UpdateData, because UpdateData reads the rows it creates.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        this.SetSubstate("Default");

        if (!initalized)
            Init();

        UpdateData();
    }

    protected override System.Collections.IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
    {
        yield return StartCoroutine(base.AddUiStateCoroutine(menuTransition));

        this.SetSubstate("Default");
    }

    /// <summary>
    /// Besides removing this screen, it leaves the slingshot and puts town input back into the town
    /// state.
    /// </summary>
    public void CloseWindow()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().LeaveSlingshot();
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<TownInputManager>().SetState(TownStates.Town);
    }

    private void Init()
    {
        initalized = true;
        var balancingList = DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList();
        foreach (var perk in balancingList)
        {
            if (perk.PerkType == PELVAVIO.Shared.vLatest.Generic.PerkType.ScoutBoost)
                m_perkBalancingList.Add(perk);
        }
        
        // Sorts by NameId in descending order, because the comparison result is negated.
        var comp = Comparer<PELVAVIO.Shared.vLatest.BalancingData.PerkBalancingData>.Create((x, y) => -x.NameId.CompareTo(y.NameId));
        m_perkBalancingList.Sort(comp);
        PopulatePerkList();

        m_maxPlayerLevel = GetMaxPlayerLevel();
    }

    private int GetMaxPlayerLevel()
    {
        return 30;
    }

    /// <summary>
    /// The current row index is the level cap minus the player's level. For example, with a cap of
    /// 30, level 25 gives index 5. If no row has that index, the last row is used. At least one row
    /// must exist.
    /// </summary>
    private void UpdateData()
    {
        int currentIndex = m_maxPlayerLevel - DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        RectTransform currentRectTransform = null;

        for (int i = 0; i < m_perkList.Count; i++)
        {
            if (i == currentIndex)
                currentRectTransform = m_perkList[i].gameObject.GetComponent<RectTransform>();

            m_perkList[i].SetModel(this.m_perkBalancingList[i]);
        }

        if (currentRectTransform == null)
            currentRectTransform = m_perkList[m_perkList.Count - 1].gameObject.GetComponent<RectTransform>();

        CenterToItem(currentRectTransform);
    }

    private void PopulatePerkList()
    {
        foreach (var item in m_perkBalancingList)
        {
            var prefab = Instantiate(m_perkPrefab);
            prefab.transform.SetParent(m_perkRoot, false);
            prefab.transform.SetAsLastSibling();

            var perk = prefab.GetComponent<ScoutPerkBlind>();
            m_perkList.Add(perk);
        }
    }

    /// <summary>
    /// Sets the vertical scroll position from the row's sibling index among the content's children.
    /// Rows at index 3 or less scroll to the top. Rows within 3 of the end scroll to the bottom.
    /// Others scroll to 1 minus index over count, so index 5 of 10 gives 0.5.
    /// </summary>
    public void CenterToItem(RectTransform obj)
    {
        var contentPanel = m_scrollRect.GetComponent<RectTransform>();

        float itemHasIndex = obj.transform.GetSiblingIndex();
        float allItems = m_scrollRect.content.transform.childCount;
        float value = 0.0f;

        if (itemHasIndex <= 3)
        {
            value = 1f;
        }
        else if (itemHasIndex + 3 >= allItems)
        {
            value = 0f;
        } 
        else
        {
            value = 1.0f - (itemHasIndex / allItems);
        }

        m_scrollRect.verticalNormalizedPosition = value;
    }
}
