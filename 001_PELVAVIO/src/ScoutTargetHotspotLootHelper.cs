/*
 * Exposes per-prefab loot settings for a hotspot: the LootRoot transform, an optional animation
 * name to wait for, and a distribution flag. The flag starts off in Awake and is switched by
 * EnableDistribution and DisableDistribution.
 */
using UnityEngine;

public class ScoutTargetHotspotLootHelper : MonoBehaviour
{
    [SerializeField] 
    private Transform m_lootRoot;

    [SerializeField]
    private string m_awaitedAnimation = string.Empty;

    public Transform LootRoot
    {
        get { return m_lootRoot; }
    }

    public bool WaitForAnimation
    {
        get
        {
            // An empty or null name means there is no animation to wait for.
            return !string.IsNullOrEmpty(m_awaitedAnimation);
        }
    }

    public string AwaitedAnimation
    {
        get
        {
            return m_awaitedAnimation;
        }
    }
    
    public bool IsDistributionEnabled
    {
        get; private set;
    }

    private void Awake()
    {
        DisableDistribution();
    }


    public void EnableDistribution()
    {
        IsDistributionEnabled = true;
    }

    public void DisableDistribution()
    {
        IsDistributionEnabled = false;
    }
}
