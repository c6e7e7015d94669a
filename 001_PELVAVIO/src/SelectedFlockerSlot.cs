using Chimera;
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the content of a single selected flocker slot. Contains methods to control data and behavior.
/// </summary>
public class SelectedFlockerSlot : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> m_rarityStars;

    [SerializeField]
    private Animator m_rootAnimator;

    [SerializeField]
    private FlockerLevelDisplay m_levelDisplay = null;

    [SerializeField]
    private RawImage m_rawImage = null;

    [SerializeField]
    private int m_index;

    [SerializeField]
    private GameObject m_leaderIcon;

    [SerializeField]
    private ColorBindingSwitcher m_colorBindingSwitcher = null;

    private FlockerSharedGameData m_flocker = null;
    private UIChild m_uiChild;
    private bool m_locked = false;
    private bool m_lockedByProgress = false;
    private bool m_registeredUnlock = false;

    /// <summary>
    /// Set up internal data at start.
    /// </summary>
    public void Awake()
    {
        // Takes the nearest UIChild ancestor, including inactive ones; Awake fails with an index
        // error if there is none.
        UIChild[] ui = GetComponentsInParent<UIChild>(true);
        m_uiChild = ui[0];
    }

    /// <summary>
    /// Sets flocker and switches animator state.
    /// </summary>
    /// 
    /// <param name="flocker">The rendered flocker</param>
    /// <param name="slotIndex">The index of the slot in the team</param>
    /// <param name="unlockPending">Whether an unlock of the slot is already pending</param>
    /// <param name="initial">Whether the lock state of the slot is set up as well</param>
    public void SetData(FlockerSharedGameData flocker, int slotIndex, bool unlockPending, bool initial = false)
    {
        if (initial)
        {
            // Slots at or beyond the player's unlocked count are locked by progress; with 3
            // unlocked, indices 3 and up are locked.
            m_lockedByProgress = DIContainer.Player.GetUnlockedFlockerSlots(DIContainerLogic.InventoryService) <= slotIndex;

            // A slot the player has unlocked but that the stored count still lists as locked is
            // registered for the unlock animation, which PerformUnlock later plays once.
            if (unlockPending == false && m_lockedByProgress == false && DIContainer.PersistantKeyValueStorage.GetInt("UnlockedFlockerSlots", 10) <= slotIndex)
            {
                m_registeredUnlock = true;
                m_rootAnimator.SetTrigger("SetLocked");
            }

            else if(m_lockedByProgress == true)
            {
                m_rootAnimator.SetTrigger("SetLocked");
            }

            else
            {
                m_rootAnimator.SetTrigger("SetUnlocked");
            }
        }

        // Filled follows whether a creature is given, independent of the lock state.
        m_rootAnimator.SetBool("Filled", (flocker != null));

        this.m_flocker = flocker;

        m_levelDisplay.SetData(m_flocker);
        SetFlocker(this.m_flocker);

        for (int i = 0; i < m_rarityStars.Count; ++i)
        {
            if(flocker == null)
            {
                m_rarityStars[i].SetActive(false);
            }

            else
            {
                m_rarityStars[i].SetActive(i < m_flocker.BalancingData.RarityStars);
            }
        }

        if(flocker != null)
        {
            m_colorBindingSwitcher.SwitchBinding(m_flocker.BalancingData.EvolutionState);
        }
        
        // Only the slot at serialized index 0 shows the leader icon.
        m_leaderIcon.SetActive(m_index == 0);

        SetHighlight(false);
    }

    /// <summary>
    /// Calls back with false at once when no unlock was registered; otherwise it clears the flag,
    /// waits, plays Unlock and calls back true once the Locked layer settles in the Unlocked state.
    /// </summary>
    public IEnumerator PerformUnlock(Action<bool> callback)
    {
        if (m_registeredUnlock == false)
        {
            callback(false);
            yield break;
        }

        m_registeredUnlock = false;

        yield return new WaitForSeconds(1.0f);

        m_rootAnimator.SetTrigger("Unlock");

        // One frame is skipped so the trigger has taken effect before the state is polled.
        yield return null;

        yield return new WaitUntil(() => { return m_rootAnimator.IsInTransition(m_rootAnimator.GetLayerIndex("Locked")) == false && m_rootAnimator.GetCurrentAnimatorStateInfo(m_rootAnimator.GetLayerIndex("Locked")).IsName("Unlocked"); });

        callback(true);
    }

    /// <summary>
    /// Renders a flocker model and shows it, otherwise the render is shut off.
    /// </summary>
    /// 
    /// <param name="element">The flocker to be rendered, null if blank</param>
	public void SetFlocker(FlockerSharedGameData element)
    {
        if (element != null)
        {
            if (m_uiChild == null)
            {
                Debug.LogError("ui child is null");
            }

            else if (m_uiChild.m_RenderTextureManager == null)
            {
                Debug.LogError("Render TExtureManager is null");
            }

            // Render content is keyed by "Team" plus the index plus one, so index 0 uses Team1;
            // StopRenderContent and GetRenderedContent must use the same key.
            m_uiChild.m_RenderTextureManager.RenderContent("Team" + (m_index + 1), new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(element.ItemAssetName + "_UI", element) }, m_rawImage);
        }

        else if(m_uiChild != null)
        {
            m_uiChild.m_RenderTextureManager.StopRenderContent("Team" + (m_index + 1));
        }
    }

    public void PlayGetPlaced()
    {
        // Locked slots ignore placing, press, highlight and click.
        if(IsLocked == true)
        {
            return;
        }

        List<GameObject> meshes = m_uiChild.m_RenderTextureManager.GetRenderedContent("Team" + (m_index + 1));

        foreach (GameObject c in meshes)
        {
            Animator anim = c.GetComponent<Animator>();

            if (anim != null)
            {
                anim.SetTrigger("GetPlaced");
            }
        }
    }

    /// <summary>
    /// Getter for the current flocker.
    /// </summary>
    /// 
    /// <returns>The flocker the slot holds, null otherwise.</returns>
    public FlockerSharedGameData GetFlocker()
    {
        return m_flocker;
    }

    /// <summary>
    /// Presses the content.
    /// </summary>
    /// 
    /// <param name="flag">Whether the slot is pressed</param>
    public void SetPressed(bool flag)
    {
        if(IsLocked == true)
        {
            return;
        }

        m_rootAnimator.SetBool("Press", flag);
    }

    public void SetLocked(bool locked)
    {
        m_locked = locked;
    }

    /// <summary>
    /// Shows details popup of the flocker the slot holds.
    /// </summary>
    public void Clicked()
    {
        if (IsLocked == true)
        {
            return;
        }

        SetPressed(false);
        SetHighlight(false);

		if (m_flocker == null) 
        {
			return;
		}

        SetPressed(false);

        var ui = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        var uiChild = ui.GetUiChildForState("FlockerDetails");

        ui.AddUiState("FlockerDetails", string.Empty, MenuAnimationTransition.None);

        var flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
        flockerDetails.SetData(m_flocker);

        if (DIContainer.Player.SelectedFlockerList.Contains(m_flocker.Data.UniqueId))
        {
            flockerDetails.SetLeaderSkillStateActive(DIContainer.Player.SelectedFlockerList[0] == m_flocker.Data.UniqueId);
        }
    }

    internal void SetHighlight(bool p)
    {
        if (IsLocked == true)
        {
            return;
        }

        m_rootAnimator.SetBool("Highlight", p);
    }

    internal int GetIndex()
    {
        return m_index;
    }

    public bool IsLocked
    {
        get
        {
            // A slot counts as locked when it is locked explicitly or by progress.
            return m_locked == true || m_lockedByProgress == true;
        }
    }
}
