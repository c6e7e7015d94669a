/*
 * Base class for victory-screen loot items that show a 3D model through a render texture. SetData
 * passes the renderer's animator to the button and asks the UI child's render texture manager to
 * draw the flocker or item model. It also sets up an egg renderer if one is attached and merges a
 * container's contents into m_itemList. AddLootToItem stacks items by NameId and hides the object
 * when the list is empty, and OnClicked marks the item collected once.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureLootItem : MonoBehaviour
{
    public RawImage m_renderTextureImage;
    protected AnimatedButton m_animatedButton = null;
    protected Animator m_TextureRenderAnimator = null;
    protected Chimera.UI.UIChild m_uiChild = null;
    protected FlockerEggRenderHelper m_eggRenderHelper = null;
    protected bool m_collected = false;
    /// <summary>
    /// Merged loot: an item whose NameId is already in the list is added into that entry's Value
    /// instead of being appended.
    /// </summary>
    protected List<IInventoryItemSharedGameData> m_itemList = new List<IInventoryItemSharedGameData>();

    public void Awake()
    {
        m_animatedButton = GetComponent<AnimatedButton>();
    }

    public virtual void SetData(string contentToRender, int amount, IInventoryItemSharedGameData item, Chimera.UI.UIChild uiChild, GameObject textureRenderer, IInventoryItemSharedGameData flocker)
    {
        // SetData must run before PlayAnimation, which triggers this animator without a null
        // check.
        m_TextureRenderAnimator = textureRenderer.GetComponent<Animator>();
        if (m_animatedButton != null)
        {
            m_animatedButton.OverrideAnimator(m_TextureRenderAnimator);
        }

        m_uiChild = uiChild;

        if(flocker != null)
        {
            // The GameObject's hash code keys the render for each item object; a flocker model is
            // drawn instead of the item's own when one is given.
            uiChild.m_RenderTextureManager.RenderContent(gameObject.GetHashCode().ToString(), new List<ContentNameAndModelPair> { new ContentNameAndModelPair($"{flocker.ItemAssetName}_UI", flocker)}, m_renderTextureImage);
        }
        else
        {
            uiChild.m_RenderTextureManager.RenderContent(gameObject.GetHashCode().ToString(), new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(item.ItemAssetName + "_UI", item) }, m_renderTextureImage);
        }

        m_eggRenderHelper = textureRenderer.GetComponent<FlockerEggRenderHelper>();
        if(m_eggRenderHelper != null)
        {
            // Gacha eggs get the Gold shine and PremiumGacha eggs the Xp shine; all other sources
            // get none.
            if(item.EquipmentSource == EquipmentSource.Gacha || item.EquipmentSource == EquipmentSource.PremiumGacha)
            { 
                m_eggRenderHelper.SetShiny(item.EquipmentSource == EquipmentSource.Gacha ? ShinyType.Gold : ShinyType.Xp);
            }
            else
            { 
                m_eggRenderHelper.SetShiny(ShinyType.None);
            }
            m_eggRenderHelper.SetData(contentToRender);
        }

        ContainerItemSharedGameData container = item as ContainerItemSharedGameData;
        if(container != null)
        { 
            AddLootToItem(container.Content);
        }
    }

    public void PlayEnterAnimation()
    {
        PlayAnimation("Present");
    }

    public void AddLootToItem(List<IInventoryItemSharedGameData> items)
    {
        foreach (IInventoryItemSharedGameData content in items)
        {
            // Items of type None are skipped entirely.
            if (content.ItemBalancing.ItemType == PELVAVIO.Shared.vLatest.Generic.InventoryItemType.None)
            {
                continue;
            }

            var isStackedWithOtherItem = false;
            for (var i = 0; i < m_itemList.Count; ++i )
            {
                var sameElementInList = m_itemList[i];
                {
                    // Example: with coins at 5 in the list, an incoming coins entry of 3 raises it
                    // to 8 and nothing is appended; the loop stops at the first match.
                    if(sameElementInList.ItemData.NameId == content.ItemData.NameId)
                    {
                        sameElementInList.ItemData.Value += content.ItemData.Value;
                        isStackedWithOtherItem = true;
                    }

                    if(isStackedWithOtherItem)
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

        // The object stays active only while at least one stacked item remains.
        if (m_itemList == null || m_itemList.Count == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public virtual void OnClicked()
    {
        if(m_collected)
        {
            return;
        }

        m_collected = true;

    }

    public bool IsCollected()
    {
        return m_collected;
    }

    /// <summary>
    /// Fires the trigger on the render animator and also on this object's own Animator when it has
    /// one.
    /// </summary>
    public void PlayAnimation(string p)
    {
        m_TextureRenderAnimator.SetTrigger(p);
        var animator = gameObject.GetComponent<Animator>();
        if(animator != null)
        {
            animator.SetTrigger(p);
        }
    }
}
