/*
 * Displays combat loot on a UI canvas. Each item is matched to the first LootDisplayMapping that
 * accepts it. AddElement places an item icon at the on-screen spot of a world object, then either
 * flies it to the mapping's target or collects it on the spot. SetLootFromPreviousCombat skips the
 * animation and adds values straight to the mappings' counts. Awake must run before the other
 * methods, because it caches the UIRoot that runs the fly coroutines and initializes every
 * mapping.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Client.Loot;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using Bellanor.UI;

[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(Animator))]
public class CombatLootUIElement: BaseUIElement
{
    [SerializeField]
    private List<LootDisplayMapping> m_mappings = new List<LootDisplayMapping>();

    [SerializeField]
    private float m_lootAnimationDuration = 0.4f;

    [SerializeField] private Transform m_floatingRewardRoot;

    private UIRoot m_uiRoot;

    protected override void Awake()
    {
        base.Awake();

        // The coroutine is later started on this cached UIRoot rather than on this component, so
        // the flight's lifetime follows UIRoot's object.
        m_uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        foreach (LootDisplayMapping mapping in m_mappings)
        {
            mapping.Initialize();
        }
    }
        
    public void AddElement(IInventoryItemSharedGameData item, Transform trans)
    {
        // Converts a world position to a UI position in four steps: main-camera viewport, divided
        // by the canvas scale factor, then UI-camera screen point, then z set to 0. For example,
        // viewport (0.5, 0.5) with scale 2 becomes (0.25, 0.25), which on a 1920x1080 UI camera is
        // (480, 270).
        if (gameObject == null) return;

        Camera mainCamera = Camera.main;
        var uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
        if (mainCamera == null) return;
            
        var itemGameObject = DIContainer.ItemAssetFactory.LoadItemAsset(item, ItemVisualizationType.UI);
            
        if (itemGameObject != null)
        {
            itemGameObject.transform.SetParent(m_floatingRewardRoot);
            itemGameObject.transform.localScale = Vector3.one;

            var canvas = gameObject.GetComponent<Canvas>();

            Vector3 targetPosition = mainCamera.WorldToViewportPoint(trans.position);

            targetPosition = targetPosition / canvas.scaleFactor;
            targetPosition = uiCamera.ViewportToScreenPoint(targetPosition);
            targetPosition.z = 0;

            RectTransform itemTransform = itemGameObject.GetComponent<RectTransform>();
            // With both anchors at (0, 0), the anchored position is measured from the bottom-left
            // corner of m_floatingRewardRoot.
            itemTransform.anchorMin = Vector2.zero;
            itemTransform.anchorMax = Vector2.zero;
            itemTransform.anchoredPosition = targetPosition;

            var mapping = GetMatchingLootDisplayMapping(item);

            // A mapping with neither a loot object nor a movement target has nowhere to fly to, so
            // it is handled like no match at all. On that path nothing is added to any count.
            if (mapping == null || (mapping.m_Loot == null && mapping.m_MovementTarget == null))
            {
                CollectInstantly(itemGameObject.gameObject);
            }
            else
            {
                m_uiRoot.StartCoroutine(StartTweenDelayed(itemTransform, mapping, item));
            }
        }   
    }
    
    /// <summary>
    /// The first mapping in list order that accepts the item wins. Null means no mapping displays
    /// this item.
    /// </summary>
    private LootDisplayMapping GetMatchingLootDisplayMapping(IInventoryItemSharedGameData item)
    {
        foreach (LootDisplayMapping mapping in m_mappings)
        {
            if (mapping.IsMatch(item))
            {
                return mapping;
            }
        }

        return null;
    }
    
    /// <summary>
    /// Waits one frame before reading positions, then tweens the icon to the mapping's movement
    /// target, or to its loot object when there is no movement target. The item value is added to
    /// the mapping only after the tween stops playing or its component is gone.
    /// </summary>
    private IEnumerator StartTweenDelayed(RectTransform obj, LootDisplayMapping mapping, IInventoryItemSharedGameData itemID)
    {
        yield return null;

        Transform target = mapping.m_MovementTarget == null ? mapping.m_Loot.transform : mapping.m_MovementTarget;

        Vector3 vFrom = obj.transform.localPosition;
        Vector3 vTo = target.localPosition;

        vFrom.z = 0f;
        vTo.z = 0f;

        obj.transform.localPosition = vFrom;

        var tween = obj.gameObject.GetComponent<CHMotionTween>();
        tween.m_StartTransform = obj;
        tween.m_StartOffset = Vector3.zero;
        tween.m_EndTransform = target;
        tween.m_EndOffset = Vector3.zero;

        var anim = obj.GetComponent<Animator>();
        if (anim != null)
        {
            anim.SetBool("IsCurrency", true);
            anim.SetTrigger("Collect");
        }

        tween.Play();

        yield return new WaitWhile(() => tween != null && tween.IsPlaying);

        if (anim == null)
        {
            // With an Animator the icon is left in place after the flight. Without one it is
            // removed here.
            Destroy(obj.gameObject);
        }
            
        mapping.AddLoot(itemID.ItemValue);
    }

    /// <summary>
    /// Zeroes z and fires Collect with IsCurrency false, or removes the object at once when it has
    /// no Animator.
    /// </summary>
    void CollectInstantly(GameObject obj)
    {
        obj.transform.localPosition = UnityHelper.WithZ(obj.transform.localPosition, 0f);

        Animator anim = obj.GetComponent<Animator>();
        if (anim != null)
        {

            anim.SetBool("IsCurrency", false);
            anim.SetTrigger("Collect");   
        }
        else
        {   
            Destroy(obj);   
        }
    }

    /// <summary>
    /// Gathers items from every defeated participant with loot, then from chest loot and additional
    /// loot, each skipped when null. defeatedParticipants itself is iterated without a null check.
    /// </summary>
    public void SetLootFromPreviousCombat(List<CombatParticipantSharedDataObject> defeatedParticipants, List<LootDropResult> chestLoot, List<LootDropResult> additionalLoot)
    {
        List<IInventoryItemSharedGameData> items = new List<IInventoryItemSharedGameData>();

        foreach (var participant in defeatedParticipants)
        {
            if (participant.Loot == null)
            {
                continue;
            }

            items.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(participant.Loot, false, EquipmentSource.Loot));
        }

        if (chestLoot != null)
        {
            items.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(chestLoot, false, EquipmentSource.Loot));
        }

        if (additionalLoot != null)
        {
            items.AddRange(DIContainerLogic.LootService.GetItemsFromLoot(additionalLoot, false, EquipmentSource.Loot));
        }

        foreach (IInventoryItemSharedGameData item in items)
        {
            // if open Cheststore contents for summary
            var container = item as ContainerItemSharedGameData;
            if (container != null)
            {
                // Coachchest and Chest containers are unpacked so that each stored item is
                // counted. Containers of any other type are counted as themselves.
                if (container.BalancingData.ContainerType == ContainerType.Coachchest ||
                    container.BalancingData.ContainerType == ContainerType.Chest)
                {
                    foreach (IInventoryItemSharedGameData storeitem in container.Content)
                        AddLootInstantly(storeitem);
                    
                    //Skip showing the chest store itself as loot.
                    continue; 
                }
            }
            
            AddLootInstantly(item);
        }
    }

    /// <summary>
    /// Items with no matching mapping are dropped without notice.
    /// </summary>
    private void AddLootInstantly(IInventoryItemSharedGameData item)
    {
        var mapping = GetMatchingLootDisplayMapping(item);

        if (mapping != null)
        {
            mapping.AddLoot(item.ItemValue);
        }
    }
        
    /// <summary>
    /// Zeroes every count, fires Reset on each mapping Animator that exists, and turns highlighting
    /// off.
    /// </summary>
    public void Clear()
    {
        foreach (LootDisplayMapping mapping in m_mappings)
        {
            mapping.SetAmount(0);
            if (mapping.Animator != null)
            {
                mapping.Animator.SetTrigger("Reset");
            }
        }
            
        HighlightElements(false);
    }

    public void HighlightElements(bool highlighted)
    {
        foreach (LootDisplayMapping mapping in m_mappings)
        {
            if (mapping.Animator != null)
            {
                mapping.Animator.SetBool("Highlight", highlighted);
            }
        }
    }

        
}
