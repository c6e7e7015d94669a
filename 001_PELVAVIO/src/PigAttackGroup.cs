using System;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

/// <summary>
/// Pigs that share an attack group id. The group splits its pigs into subgroups by its balancing type
/// (each pig alone, pigs of one kind together, or all together); the pigs of a subgroup attack at once,
/// and the next subgroup starts when they have all reached the group's exit trigger, after the group's delay.
/// </summary>
public class PigAttackGroup
{
    private PigAttackExecutionBalancingData m_balancing;
    private List<List<PigCharacterController>> m_subgroups = new List<List<PigCharacterController>>();

    public PigAttackGroup(PigAttackExecutionBalancingData balancing)
    {
        m_balancing = balancing;
    }

    /// <summary>
    /// Groups without balancing come first.
    /// </summary>
    public int Priority
    {
        get { return m_balancing != null ? m_balancing.Priority : 0; }
    }

    public bool IsEmpty
    {
        get { return m_subgroups.Count <= 0; }
    }

    private PigAttackGroupType GroupType
    {
        // Without balancing, all pigs of the group attack together.
        get { return m_balancing != null ? m_balancing.Type : PigAttackGroupType.AllCombined; }
    }

    public void AddPig(PigCharacterController pig)
    {
        if (pig == null)
        {
            return;
        }

        foreach (List<PigCharacterController> subgroup in m_subgroups)
        {
            if (subgroup.Contains(pig))
            {
                return;
            }
        }

        List<PigCharacterController> target = null;
        switch (GroupType)
        {
            case PigAttackGroupType.TypeCombined:
                target = m_subgroups.Find(subgroup => subgroup.Count > 0 && subgroup[0].GetBalancing().NameId == pig.GetBalancing().NameId);
                break;
            case PigAttackGroupType.AllCombined:
                target = m_subgroups.Count > 0 ? m_subgroups[0] : null;
                break;
        }

        if (target == null)
        {
            target = new List<PigCharacterController>();
            m_subgroups.Add(target);
        }
        target.Add(pig);
    }

    public void RemovePig(PigCharacterController pig)
    {
        for (int i = m_subgroups.Count - 1; i >= 0; i--)
        {
            m_subgroups[i].Remove(pig);
            if (m_subgroups[i].Count <= 0)
            {
                m_subgroups.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Puts the subgroups in a random order (Fisher-Yates).
    /// </summary>
    public void ShuffleSubgroups()
    {
        for (int i = m_subgroups.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            List<PigCharacterController> subgroup = m_subgroups[i];
            m_subgroups[i] = m_subgroups[j];
            m_subgroups[j] = subgroup;
        }
    }

    /// <summary>
    /// Lets the pigs of this group that are in the given list and ready for attack attack, subgroup by subgroup.
    /// </summary>
    public IEnumerator Attack(CoreGamePlayBase core, List<PigCharacterController> pigs)
    {
        List<List<PigCharacterController>> attackingSubgroups = new List<List<PigCharacterController>>();
        foreach (List<PigCharacterController> subgroup in m_subgroups)
        {
            List<PigCharacterController> attackers = subgroup.FindAll(pig => pig != null && pigs.Contains(pig) && pig.CurrentHealth > 0 && !pig.IsDefeated && pig.IsReadyForAttack());
            if (attackers.Count > 0)
            {
                attackingSubgroups.Add(attackers);
            }
        }

        CombatBehaviourState exitTrigger = m_balancing != null ? m_balancing.ExitTrigger : CombatBehaviourState.None;
        float delay = m_balancing != null ? m_balancing.Delay : 0.0f;

        for (int s = 0; s < attackingSubgroups.Count; s++)
        {
            List<PigCharacterController> attackers = attackingSubgroups[s];
            List<PigCharacterController> running = new List<PigCharacterController>(attackers);
            List<ICombatBehaviour> exited = new List<ICombatBehaviour>();
            Action<ICombatBehaviour, CombatBehaviourState> onStateReached = (behaviour, state) =>
            {
                if (state == exitTrigger && !exited.Contains(behaviour))
                {
                    exited.Add(behaviour);
                }
            };

            for (int i = 0; i < attackers.Count; i++)
            {
                PigCharacterController pig = attackers[i];
                bool lastAttackInTurn = s == attackingSubgroups.Count - 1 && i == attackers.Count - 1;
                if (exitTrigger != CombatBehaviourState.None)
                {
                    pig.AttackBehaviour.OnStateReached += onStateReached;
                }
                core.RegisterTriggeredPigAttack(pig);
                core.StartCoroutine(RunAttack(pig, lastAttackInTurn, running));
            }

            // The next subgroup waits until each pig of this one has reached the exit trigger, has
            // finished its attack or is gone.
            while (attackers.Exists(pig => pig != null && !pig.IsDefeated && running.Contains(pig) && !exited.Contains(pig.AttackBehaviour)))
            {
                yield return null;
            }

            if (exitTrigger != CombatBehaviourState.None)
            {
                foreach (PigCharacterController pig in attackers)
                {
                    if (pig != null)
                    {
                        pig.AttackBehaviour.OnStateReached -= onStateReached;
                    }
                }
            }

            if (delay > 0.0f)
            {
                yield return new WaitForSeconds(delay);
            }
        }
    }

    private IEnumerator RunAttack(PigCharacterController pig, bool lastAttackInTurn, List<PigCharacterController> running)
    {
        yield return pig.StartCoroutine(pig.Attack(Vector3.zero, lastAttackInTurn, new Dictionary<string, object>()));
        running.Remove(pig);
    }
}
