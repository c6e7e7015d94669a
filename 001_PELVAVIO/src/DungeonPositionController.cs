/*
 * Marks a dungeon spot that is unlocked by a key item whose name matches the configured ID, plays
 * unlock animations through Animator triggers and passes clicks on to the OnClick handler.
 */
using System;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class DungeonPositionController : MonoBehaviour
{
    [SerializeField]
    private string m_keyIdToUnlock = "item_key_dungeon";
    
    [SerializeField]
    public string m_DungeonNameId = "dungeon";

    private Animator m_animator;

    public Action OnClick;

    private void Awake()
    {
        m_animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Exact, case-sensitive match on the item's balancing name.
    /// </summary>
    public bool IsKeyForDungeon(IInventoryItemSharedGameData item)
    {
        return item.ItemBalancing.NameId == m_keyIdToUnlock;
    }

    /// <summary>
    /// Ends on its first step without waiting for the animation to play.
    /// </summary>
    public IEnumerator UnlockSequence()
    {
        // The Animator is optional; without one, the triggers are skipped.
        if (m_animator != null)
        {
            m_animator.SetTrigger("Unlock");
        }
        yield break;
    }
    public void SetUnlocked()
    {
        if (m_animator != null)
        {
            m_animator.SetTrigger("SetUnlocked");
        }
    }

    public void OnDungeonClick()
    {

        if (OnClick != null)
        {
            OnClick();
        }
    }

}
