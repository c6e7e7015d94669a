using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a group of detail objects on or off as progress moves from 0 to 1. Inverted flips the
/// target state for the whole group, and each object's m_Inverted flips it again.
/// </summary>
public class TownLODContainer
{
	public TownLODContainer()
	{
		Inverted = false;
		Objects = null;
	}

	public TownLODContainer(List<MapLODObject> objects, bool inverted = false)
	{
		Inverted = inverted;
		Objects = objects;
	}

	public Boolean Inverted {get;set;}
	public List<MapLODObject> Objects {get;set;}

	public void UpdateObjects(float progress)
	{
		if(Objects == null)
			return;

		Boolean inverted;
		float deactivationTime = 0.0f;

		foreach(MapLODObject mapLODObject in Objects)
		{
			//if it's already where it should be, skip it, no need for checking time around
			inverted = mapLODObject.m_Inverted ? !Inverted : Inverted;
			if(mapLODObject.m_Object.activeInHierarchy == inverted)
				continue;

			// When the group is inverted, the deactivation threshold is mirrored. For example, 0.3
			// becomes 0.7, so objects change in reverse order.
			deactivationTime = Mathf.Clamp01(Inverted ? 1.0f - mapLODObject.m_NormalizedDeactivationTime : mapLODObject.m_NormalizedDeactivationTime);

			//the object needs to change
			//the normalized time is between 0 and 01, so the progress should be above the deactivation time
			if( progress >= deactivationTime  )
				mapLODObject.m_Object.SetActive(inverted); 
		}
	}

	//Don't forget to use the inverted bool if set
	public void EnableObjects()
	{
		if(Objects == null)
			return;

		Boolean inverted;
		foreach(MapLODObject mapLODObject in Objects)
		{
			inverted = mapLODObject.m_Inverted ? !Inverted : Inverted;
			//Only modify the active state of the object if it's not already in sync with our data
			if(mapLODObject.m_Object.activeInHierarchy == inverted)
				continue;

			// Moves every object to its target state at once, ignoring progress.
			mapLODObject.m_Object.SetActive(inverted); 
		}
	}
}
