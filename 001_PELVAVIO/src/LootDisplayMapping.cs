/*
 * Serializable mapping from item-name fragments to a 2D loot display and its running amount.
 * Initialize caches the Animator and lowercases the identifiers. IsMatch relies on that when it
 * checks whether an item's lowercased asset name contains any of them. AddLoot triggers an
 * animation, then raises the amount pushed to the display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;

[Serializable]
public class LootDisplayMapping
{
    public List<string> m_Identifiers;
    public Loot2D m_Loot;
    public Transform m_MovementTarget;
    private int m_amount = 0;

    public Animator Animator { get; private set; }

    public void Initialize()
    {
        if (m_Loot != null)
        {
            Animator = m_Loot.GetComponent<Animator>();
        }

        for (int i = 0; i < m_Identifiers.Count; i++)
        {
            m_Identifiers[i] = m_Identifiers[i].ToLower();
        }

        SetAmount(0);
    }

    public bool IsMatch(IInventoryItemSharedGameData item)
    {
        string itemName = item.ItemAssetName.ToLower();
        foreach (var filter in m_Identifiers)
        {
            if (itemName.Contains(filter))
            {
                return true;
            }
        }

        return false;
    }

    public void AddLoot(int amount)
    {
        if (Animator != null)
        {
            // The trigger depends on the amount before adding: Show while it is 0 or lower, Update
            // once it is positive.
            Animator.SetTrigger(m_amount > 0 ? "Update" : "Show");
        }

        AddAmount(amount);
    }
    public void AddAmount(int amount)
    {
        SetAmount(m_amount + amount);
    }

    public void SetAmount(int amount)
    {
        m_amount = amount;
        if (m_Loot != null)
        {
            m_Loot.SetAmount(m_amount);
        }
    }

    public int GetAmount()
    {
        return m_amount;
    }
}
