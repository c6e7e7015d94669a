/*
 * Turns one PropStateData record into a name ID plus a dictionary of its entries keyed by prop
 * name; a repeated prop name makes Add throw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PropState : ScriptableObject
{
	
    public string m_nameId;
	
    public Dictionary<string, PropStateEntry> m_propStateEntries = new Dictionary<string, PropStateEntry>();
	
	public void SetupData(PropStateData data)
	{
		m_nameId = data.m_ObjectName;
		
		foreach(var entry in data.m_propEntries)
		{
			m_propStateEntries.Add(entry.m_propName, entry);
		}
	}
}
