/*
 * Sums pending add and remove counts per collectible type, so several changes merge into one entry
 * until ClearCache drops it. CollectibleSpawner.ApplyChanges counts such an entry down in place.
 * Start registers the object with MonoBehaviourRegistry so other components can look it up.
 */
using System.Collections.Generic;
using Chimera.Library.Components;
using UnityEngine;

public class CollectibleCache : MonoBehaviour
{
	public enum CollectibleType
	{
		Island,
		Town
	}

	public class CollectibleChanges
	{
		public int toAdd;
		public int toRemove;
		public CollectibleChanges(int add, int remove)
		{
			toAdd = add;
			toRemove = remove;
		}

		public void AddChanges(int add, int remove)
		{
			toAdd += add;
			toRemove += remove;
		}
	}

	public Dictionary<CollectibleType, CollectibleChanges> m_changes = new Dictionary<CollectibleType, CollectibleChanges>();

	private void Start()
	{
		MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
	}

	public void AddToCache(CollectibleType type, int toAdd, int toRemove)
	{
		if(!m_changes.ContainsKey(type))
		{
			m_changes.Add(type, new CollectibleChanges(toAdd, toRemove));
		}
		else
		{
			// A repeated type adds onto the existing counts. For example, (2, 0) followed by (1,
			// 3) leaves toAdd 3 and toRemove 3.
			m_changes[type].AddChanges(toAdd, toRemove);
		}
	}

	public void ClearCache(CollectibleType type)
	{
		m_changes.Remove(type);
	}
}
