/*
 * Creates one PropState per record in a PropStateReferences list and indexes them by name ID, so
 * Initialize must run before lookups; a repeated name ID throws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

	
public class PropStateManager : MonoBehaviour {

	private Dictionary<string, PropState> m_propStates = new Dictionary<string, PropState>();
	
	public void Initialize(PropStateReferences reference)
	{	
		for(int i = 0; i < reference.GetDataList().Count; ++i)
		{
			var state = ScriptableObject.CreateInstance<PropState>();
			state.SetupData((PropStateData)reference.GetDataList()[i]);
			m_propStates.Add(state.m_nameId, state);
		}
	}
	
	/// <summary>
	/// Returns null for a null, empty or unknown name instead of throwing.
	/// </summary>
	public PropState GetPropState(string assetName)
	{
		if(String.IsNullOrEmpty(assetName))
			return null;
		
		if(!m_propStates.ContainsKey(assetName))
			return null;
		
		return m_propStates[assetName];  
		
	}
}
