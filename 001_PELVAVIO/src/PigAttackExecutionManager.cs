/*
 * Groups pigs by the attack group id in their balancing and runs the groups' attacks one after
 * another. Pigs without a group id share the AllCombined group. Groups are created on first use
 * and dropped when empty. ExecuteAttacks is a coroutine that starts each group's attack on the
 * core gameplay object and waits for it before starting the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;

public class PigAttackExecutionManager
{
    private Dictionary<string, PigAttackGroup> m_attackGroups;
    private CoreGamePlayBase m_coreGamePlay;

    public PigAttackExecutionManager(CoreGamePlayBase core)
    {
        m_coreGamePlay = core;
        m_attackGroups = new Dictionary<string, PigAttackGroup>();
    }

    public void AddPig(PigCharacterController pig)
    {
        if(pig == null || m_attackGroups == null)
        {
            return;
        }
        string groupKey = string.IsNullOrEmpty(pig.GetBalancing().AttackGroupId) ? "AllCombined" : pig.GetBalancing().AttackGroupId;
        if (!m_attackGroups.ContainsKey(groupKey))
        {
            AddGroup(groupKey);
        }
        m_attackGroups[groupKey].AddPig(pig);
    }

    public void RemovePig(PigCharacterController pig)
    {
        if (pig == null || m_attackGroups == null || m_attackGroups.Count <= 0)
        {
            return;
        }
        string key = string.IsNullOrEmpty(pig.GetBalancing().AttackGroupId) ? "AllCombined" : pig.GetBalancing().AttackGroupId;
        if (!m_attackGroups.ContainsKey(key))
        {
            return;
        }
        m_attackGroups[key].RemovePig(pig);
        // An emptied group is removed, so a later pig with that id gets a fresh group with freshly
        // loaded balancing.
        if (m_attackGroups[key].IsEmpty)
        {
            m_attackGroups.Remove(key);
        }
    }

    public void AddGroup(string groupId)
    {
        if (m_attackGroups.ContainsKey(groupId))
        {
            return;
        }
        PigAttackExecutionBalancingData data = DIContainerBalancing.PigAttackExecutionBalancingDataProvider.GetBalancingData(groupId);
        if(data == null) {
            DIContainer.Logger.Warn(GetType(), $"Unable to locate balancing for pig attack group '{groupId}'!");
        }
        // The group is added even when its balancing is missing; only a warning is logged.
        m_attackGroups.Add(groupId, new PigAttackGroup(data));
    }

    public IEnumerator ExecuteAttacks(List<PigCharacterController> pigs)
    {
        if (m_attackGroups == null || m_attackGroups.Count <= 0)
        {
            yield break;
        }
        // Keys are copied first because entries can't be removed from the dictionary while it is
        // being enumerated.
        List<String> keys = new List<string>(m_attackGroups.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            if (m_attackGroups[keys[i]] == null || m_attackGroups[keys[i]].IsEmpty)
            {
                m_attackGroups.Remove(keys[i]);
            }
        }
        List<PigAttackGroup> groups = new List<PigAttackGroup>(m_attackGroups.Values);
        // Groups run in ascending priority, so priorities 2, 0, 1 run as 0, 1, 2; equal priorities
        // have no guaranteed order.
        groups.Sort((PigAttackGroup group1, PigAttackGroup group2) =>
        {
            return group1.Priority.CompareTo(group2.Priority);
        });
        foreach (PigAttackGroup group in groups)
        {
            // Each group's attack finishes before the next group starts.
            yield return m_coreGamePlay.StartCoroutine(group.Attack(m_coreGamePlay, pigs));
        }
    }

    public void ShuffleAllSubgroups()
    {
        foreach (PigAttackGroup group in m_attackGroups.Values)
        {
            group.ShuffleSubgroups();
        }
    }
}
