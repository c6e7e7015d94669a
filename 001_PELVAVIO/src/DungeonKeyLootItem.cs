/*
 * Shows a dungeon key reward on the victory screen. SetData adds the gained and total key labels
 * and drives the progress animator on top of the base render setup, and TriggerKeyFusion hands key
 * fusion to CombatWonMainUI. The other members repeat the base class's collection and animation
 * behaviour under their own declarations.
 */
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class DungeonKeyLootItem : RenderTextureLootItem
{
    [SerializeField] TMPro.TextMeshProUGUI m_gainedAmountLabel = null;
    [SerializeField] TMPro.TextMeshProUGUI m_totalAmountLabel = null;

    public override void SetData(string contentToRender, int amount, IInventoryItemSharedGameData item, UIChild uiChild, GameObject textureRenderer, IInventoryItemSharedGameData flocker)
    {
        base.SetData(contentToRender, amount, item, uiChild, textureRenderer, flocker);
        // The inventory count is taken to already include the gained keys, so the bar moves from
        // before to after. Example with 7 owned and 2 gained against the fixed 10: the label reads
        // 7/10, Progress_Current is (7-2)/10 = 0.5 and Progress_Updated is 7/10 = 0.7.
        int currentKeyAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, item.ItemBalancing.NameId, string.Empty);
        m_gainedAmountLabel.text = item.ItemData.Value.ToString();
        m_totalAmountLabel.text = currentKeyAmount.ToString() + "/" + "10";

        var animator = gameObject.GetComponent<Animator>();
        if(animator != null)
        {
            animator.SetFloat("Progress_Current", ((float)currentKeyAmount - (float)item.ItemData.Value) / (float)10);
            animator.SetFloat("Progress_Updated", (float)currentKeyAmount / (float)10);
        }
    }

    public void TriggerKeyFusion()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>().FuseDungeonKey();
    }

    public void PlayEnterAnimation()
    {
        PlayAnimation("Present");
    }

    /// <summary>
    /// Merges by NameId like the base version, but keeps items of type None and never changes the
    /// object's active state. The base method is not virtual, so the base SetData still calls the
    /// base version.
    /// </summary>
    public void AddLootToItem(List<IInventoryItemSharedGameData> items)
    {
        foreach (IInventoryItemSharedGameData content in items)
        {
            var isStackedWithOtherItem = false;
            for (var i = 0; i < m_itemList.Count; ++i)
            {
                var sameElementInList = m_itemList[i];
                {
                    if (sameElementInList.ItemData.NameId == content.ItemData.NameId)
                    {
                        sameElementInList.ItemData.Value += content.ItemData.Value;
                        isStackedWithOtherItem = true;
                    }

                    if (isStackedWithOtherItem)
                    {
                        break;
                    }
                }
            }

            if (!isStackedWithOtherItem)
            {
                m_itemList.Add(content);
            }
        }
    }

    /// <summary>
    /// Declared virtual rather than override, so it hides the base OnClicked and runs only through
    /// a DungeonKeyLootItem reference.
    /// </summary>
    public virtual void OnClicked()
    {
        if (m_collected)
        {
            return;
        }

        m_collected = true;
    }

    internal void PlayAnimation(string p)
    {
        m_TextureRenderAnimator.SetTrigger(p);
        var animator = gameObject.GetComponent<Animator>();
        if(animator != null)
        {
            animator.SetTrigger(p);
        }
    }
}
