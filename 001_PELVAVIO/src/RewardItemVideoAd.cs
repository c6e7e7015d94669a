/*
 * Shows a video-ad coin reward and a rendered preview of the reward item. ItemClicked shows the
 * "RewardVideo.Win" ad and plays the claim animation straight away. SetRenderedContent generates
 * loot from the "video_reward_offer_win" offer and renders the first item into a free
 * RenderTextureManager slot. It then copies the texture to the second image and moves the rendered
 * objects 1000 units down.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class RewardItemVideoAd : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI m_rewardLabel = null;
    [SerializeField] TextMeshProUGUI m_rewardDisplayLabel = null;
    [SerializeField] List<RawImage> m_rawImages = null;

    private Animator m_animator = null;
    private Animator m_renderedObjectAnimator = null;
    private OfferBalancingData m_offer = null;

    public OfferBalancingData Offer { get; set; }

    private void Start()
    {
        // m_animator is set here, so Claim and WaitTillFinishedOpen depend on Start having run.
        m_animator = gameObject.GetComponent<Animator>();
    }

    public void SetCoinAmount(int coinAmount)
    {
        // The same text is written to both labels.
        string stringValue = coinAmount.ToString();

        m_rewardLabel.text = stringValue;
        m_rewardDisplayLabel.text = stringValue;
    }

    public void ItemClicked()
    {
        DIContainerHatch.HatchAdsManager.ShowAd("RewardVideo.Win");
        Claim();
    }

    public void Claim()
    {
        m_animator.SetTrigger("Claim");
        // The preview animator exists only after SetRenderedContent has found rendered objects.
        if (m_renderedObjectAnimator != null)
        {
            m_renderedObjectAnimator.SetTrigger("Present");
        }
    }

    /// <summary>
    /// A caller can yield on this until the "Presentation" layer reaches "Visible"; it ends at once
    /// if there is no animator.
    /// </summary>
    public IEnumerator WaitTillFinishedOpen()
    {
        if (m_animator)
        {
            m_animator.SetTrigger("Present");
            while (!m_animator.GetCurrentAnimatorStateInfo(m_animator.GetLayerIndex("Presentation")).IsName("Visible"))
            {
                yield return null;
            }
        }
    }

    public RawImage GetImage(int index)
    {
        // An index past the end returns null instead of throwing.
        if (index >= m_rawImages.Count)
        {
            return null;
        }
        return m_rawImages[index];
    }

    public void SetRenderedContent(RenderTextureManager manager)
    {
        if(manager == null)
        {
            return;
        }

        if (m_rawImages == null || m_rawImages.Count <= 0)
        {
            return;
        }

        // The offer is looked up once and cached for later calls.
        if (m_offer == null)
        {
            m_offer = DIContainerBalancing.OfferBalancingDataProvider.GetBalancingData("video_reward_offer_win");
        }

        if (m_offer == null)
        {
            return;
        }

        // Loot is generated again on every call, and only the first item is used.
        List<LootDropResult> lootResult = DIContainerLogic.LootService.GenerateLoot(m_offer.OfferContents, 0, DIContainer.Player);
        List<IInventoryItemSharedGameData> items = DIContainerLogic.LootService.GetItemsFromLoot(lootResult);

        if (items.Count <= 0)
        {
            return;
        }

        // Example: if slots 0 and 1 already hold content and slot 2 is empty, the loop stops with
        // indexToChoose = 2, so the new preview takes slot 2.
        int indexToChoose = 0;
        List<GameObject> renderedContent = manager.GetRenderedContent(items[0].ItemBalancing.AssetBaseId, indexToChoose);
        while (renderedContent != null && renderedContent.Count > 0)
        {
            indexToChoose++;
            renderedContent = manager.GetRenderedContent(items[0].ItemBalancing.AssetBaseId, indexToChoose);
        }

        manager.RenderContent(items[0].ItemBalancing.AssetBaseId, indexToChoose, new List<ContentNameAndModelPair>(), GetImage(0));

        if(m_rawImages.Count > 1)
        {
            // The second image shares the first image's texture instead of getting its own render.
            GetImage(1).texture = GetImage(0).texture;
        }

        renderedContent = manager.GetRenderedContent(items[0].ItemBalancing.AssetBaseId, indexToChoose);

        if (renderedContent != null && renderedContent.Count > 0)
        {
            // The animator is searched for on the first rendered object and its parents.
            m_renderedObjectAnimator = renderedContent[0].GetComponentInParent<Animator>();

            List<Transform> affectedTransforms = new List<Transform>();
            foreach (GameObject content in renderedContent)
            {
                Transform root = content.transform.parent;
                // The loop climbs to the nearest ancestor whose name contains "RewardRenderer"; if
                // none is found, the object itself is moved.
                while (root != null && !root.name.Contains("RewardRenderer"))
                {
                    root = root.parent;
                }

                if (root == null)
                {
                    // affectedTransforms ensures each transform is moved only once, even when
                    // several objects share a root.
                    if (affectedTransforms.Contains(content.transform))
                    {
                        continue;
                    }

                    // Each object or root is moved 1000 units down on the y axis.
                    content.transform.position += Vector3.up * -1000;
                    affectedTransforms.Add(content.transform);
                    continue;
                }

                if (affectedTransforms.Contains(root))
                {
                    continue;
                }

                root.position += Vector3.up * -1000;
                affectedTransforms.Add(root);
            }
        }
    }
}
