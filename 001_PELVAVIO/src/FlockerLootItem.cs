/*
 * Shows a flocker reward that is revealed by the first click and opens its details on later
 * clicks. SetData keeps the flocker and sets up the rarity display. The first OnClicked renders
 * the flocker model, hatches the egg if there is one and starts the tutorial checks; later clicks
 * open the FlockerDetails state.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;

public class FlockerLootItem : RenderTextureLootItem
{
    private FlockerSharedGameData m_flockerToSpawn = null;

    [SerializeField] Animator m_rarityAnimator = null;

    public override void SetData(string contentToRender, int amount, IInventoryItemSharedGameData item, UIChild uiChild, GameObject textureRenderer, IInventoryItemSharedGameData flocker)
    {
        base.SetData(contentToRender, amount, item, uiChild, textureRenderer, flocker);
        m_flockerToSpawn = flocker as FlockerSharedGameData;

        if (m_flockerToSpawn != null)
        { 
            if(m_rarityAnimator != null)
            {
                // The rarity display is hidden for crystals; for other flockers the animator
                // receives the star count.
                m_rarityAnimator.gameObject.SetActive(!m_flockerToSpawn.IsCrystal(DIContainerLogic.RequirementService));
                m_rarityAnimator.SetInteger("Rarity", m_flockerToSpawn.BalancingData.RarityStars);
            }
        }
    }

    public override void OnClicked()
    {
        if (m_collected)
        {
            FlockerDetailsUI flockerDetail = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();

            // The details UI gets its flocker before the state is added and is made unsellable
            // afterwards; the state is added only when a parent UIChild exists.
            flockerDetail.SetData(m_flockerToSpawn);
            UIChild ui = gameObject.GetComponentInParent<UIChild>();
            if (ui != null)
            {
                ui.AddUiState("FlockerDetails");
            }

            flockerDetail.SetSellable(false);
            return;
        }
        else
        {
            m_collected = true;
            DebugLog.Log(GetType(), "Spawning: " + m_flockerToSpawn.ItemBalancing.AssetBaseId + "_UI");

            // Uses the same hash-code key as the base SetData, with the model name built from
            // AssetBaseId plus "_UI".
            m_uiChild.m_RenderTextureManager.RenderContent(gameObject.GetHashCode().ToString(), new System.Collections.Generic.List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_flockerToSpawn.ItemBalancing.AssetBaseId + "_UI", m_flockerToSpawn) }, m_renderTextureImage);

            if (m_eggRenderHelper != null)
            {
                m_eggRenderHelper.Hatch();
            }

            StartCoroutine(ShowTutorialIfNecessary(m_flockerToSpawn.BalancingData.NameId));
        }
    }

    /// <summary>
    /// Runs the set-flocker guide first and then the shiny guide, so a flocker that is both
    /// triggers both; the flocker is cached on the player only while each guide runs.
    /// </summary>
    private System.Collections.IEnumerator ShowTutorialIfNecessary(string nameId)
    {
        if (m_flockerToSpawn != null && m_flockerToSpawn.IsSetFlocker(DIContainerBalancing.FlockerSetBalancingDataProvider))
        {
            DIContainer.Player.CachedDialogFlocker = m_flockerToSpawn;
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotSetFlocker", string.Empty));
            DIContainer.Player.CachedDialogFlocker = null;
        }

        if (m_flockerToSpawn != null && m_flockerToSpawn.IsShiny(PELVAVIO.Shared.vLatest.BalancingData.ShinyType.Any))
        {
            DIContainer.Player.CachedDialogFlocker = m_flockerToSpawn;
            yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("GotShiny", string.Empty));
            DIContainer.Player.CachedDialogFlocker = null;
        }
    }
}
