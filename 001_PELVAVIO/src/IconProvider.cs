/*
 * Indexes the inspector-set sprite lists by name in Awake, so callers can fetch a sprite by set
 * name and position; unknown names, out-of-range positions or calls before Awake return null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IconSet
{
	public string       m_Name;
	public Sprite[]		m_Icons;
}

public class IconProvider : MonoBehaviour
{
	[SerializeField]
	private List<IconSet>m_IconSets;

	private Dictionary<string, IconSet> m_iconSetLookup;

	private void Awake()
	{
		m_iconSetLookup = new Dictionary<string, IconSet>();

		foreach (IconSet set in m_IconSets)
		{
			if (set == null)
			{
				continue;
			}

			// Add throws on a repeated or null m_Name, which stops indexing the sets after it.
			m_iconSetLookup.Add(set.m_Name, set);
		}
	}

	public Sprite GetIconFromSet(string set, int icon)
	{
		if (icon < 0)
		{
			return null;
		}

		var targetSet = this.GetSet(set);
		if (targetSet == null || icon >= targetSet.m_Icons.Length)
		{
			return null;
		}

		return targetSet.m_Icons[icon];
	}

	public IconSet GetSet(string set)
	{
		if (m_iconSetLookup == null || !m_iconSetLookup.ContainsKey(set))
		{
			return null;
		}

		return m_iconSetLookup[set];
	}
}
