/*
 * Fills and drives a level-up popup. SetData shows the avatar and the previous level, sends
 * analytics, then picks the last PlayerRankPerk in the balancing list whose unlock requirements
 * the player meets, and fills the unlock texts, markers and animator flags from it.
 * UpdatePlayerLevel later shows the current level. SpawnPerkPrefab reads m_newPerk without a null
 * check, so it needs SetData to have found a perk. Below level 5 it animates the spawned prefab
 * and schedules SetScouts, which needs m_spawnedContent set.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;

public class PlayerLevelUp : MonoBehaviour
{
    [SerializeField, Header("General Info")] TextMeshProUGUI m_levelHeader;
    [SerializeField] TextMeshProUGUI m_levelAmount;
    [SerializeField] TextMeshProUGUI m_unlockName;
    [SerializeField] TextMeshProUGUI m_unlockDescription;
    [SerializeField] AvatarDisplay m_avatarDisplay;
    [SerializeField] Animator m_animator;
    [SerializeField] Animator m_speechBubbleAnimator;
    [SerializeField] RawImage m_renderTextureImage;
    [SerializeField] Chimera.UI.UIChild m_uiChild;
    [SerializeField] Transform m_contentRoot;
    [SerializeField] Camera m_levelUpRenderCamera;

    [SerializeField, Header("Scouting")] GameObject m_randomMarker;
    [SerializeField] GameObject m_eventMarker;

    PerkBalancingData m_newPerk;

    GameObject m_spawnedContent;


    protected void Awake()
    {
        // Replaces any serialized m_animator with the Animator on this GameObject.
        m_animator = GetComponent<Animator>();
    }

    public void SetData()
    {
        m_avatarDisplay.SetModel(new PELVAVIO.Shared.vLatest.SharedGameData.Friends.FriendSharedGameData(DIContainer.Player.PublicPlayer));

        // Shows the level minus one. For example, on reaching level 3 this shows 2, and
        // UpdatePlayerLevel later shows 3.
        m_levelAmount.text = (DIContainer.Player.GetLevel(DIContainerLogic.InventoryService) - 1).ToString();

        // Cleared so that a perk from an earlier call cannot remain when nothing matches now.
        m_newPerk = null;

        // An analytics failure is logged and swallowed so the popup still fills.
        try { DIContainer.GetAnalyticsHelper().TrackPlayerLevelUpAnalytics(DIContainer.Player); }
        catch { Debug.LogError("Exception while trying to log analytics"); }

        // The loop never breaks, so when several perks match, the last one in list order wins.
        foreach (var perk in DIContainerBalancing.PerkBalancingDataProvider.GetBalancingDataList())
        {
            if (perk.PerkType != PerkType.PlayerRankPerk || !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, perk.UnlockRequirements))
                continue;

            m_newPerk = perk;
        }

        // With no perk, the unlock texts, markers and animator flags keep their previous values.
        if (m_newPerk == null)
            return;

        m_unlockName.text = DIContainer.GetLocaService().Tr(m_newPerk.LocaId + "_name");
        m_unlockDescription.text = DIContainer.GetLocaService().Tr(m_newPerk.LocaId + "_levelup_desc");
        // An asset id containing "event" in any letter case shows the event marker; any other id
        // shows the random marker.
        bool isEvent = m_newPerk.AssetId.ContainsIgnoreCase("event");

        if (m_randomMarker != null)
            m_randomMarker.SetActive(!isEvent);

        if (m_eventMarker != null)
            m_eventMarker.SetActive(isEvent);

        int playerLvl = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        // At level 4 both bools become true and the "levelup_scout" render is stopped; at level 5
        // both become false and the render is left running.
        m_speechBubbleAnimator.SetBool("TailIsInMiddle", playerLvl < 5);
        m_animator.SetBool("UnlockingScout", playerLvl < 5);

        if (playerLvl < 5)
            m_uiChild.m_RenderTextureManager.StopRenderContent("levelup_scout");

    }

    public void UpdatePlayerLevel()
    {
        m_levelAmount.text = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService).ToString();
    }

    public void SpawnPerkPrefab()
    {
		DebugLog.Log($"SpawnPerkPrefab with assetID {m_newPerk.AssetId}");

		var prefab = DIContainer.GetAssetProvider("AssetProviderLevelUp").GetObject(m_newPerk.AssetId) as GameObject;
        // A missing prefab ends the method without rendering or animation.
        if (prefab == null)
            return;

        var instance = Instantiate(prefab as GameObject);
        // Passing false keeps the prefab's local transform values under m_contentRoot.
        instance.transform.SetParent(m_contentRoot, false);
        m_spawnedContent = instance;
        SetSpawnedContentCanvasCamera(m_spawnedContent);

        m_uiChild.m_RenderTextureManager.RenderContent("levelup_reward", 0, new List<ContentNameAndModelPair>(), m_renderTextureImage);

        if (DIContainer.Player.GetLevel(DIContainerLogic.InventoryService) < 5)
        {
            Animator animator = m_spawnedContent.GetComponent<Animator>();
            if (animator != null)
            {
                // Level minus two, so level 4 gives 2.
                animator.SetInteger("UnlockedScouts", DIContainer.Player.GetLevel(DIContainerLogic.InventoryService) - 2);
                animator.SetTrigger("SetCount");
                // SetScouts runs 0.5 seconds after the SetCount trigger.
                Invoke(nameof(SetScouts), 0.5f);
            }
            else
            {
                DebugLog.Error("could not find animator on spawned Content ");
            }
        }

    }

    /// <summary>
    /// Points the Canvas of the object's LevelUpContent at m_levelUpRenderCamera, and does nothing
    /// if either of them is missing.
    /// </summary>
    void SetSpawnedContentCanvasCamera(GameObject obj)
    {
        if (obj == null)
            return;

        LevelUpContent levelUpContentScript = obj.GetComponent<LevelUpContent>();
        if (levelUpContentScript == null || levelUpContentScript.Canvas == null)
            return;

        levelUpContentScript.Canvas.worldCamera = m_levelUpRenderCamera;
    }

    public void SetScouts()
    {
        Animator animator = m_spawnedContent.GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetTrigger("GoToNext");
        }
        else
        {
            DebugLog.Error("could not find animator on spawned Content ");
        }
    }
}
