/*
 * Holds an inspector-edited list of ID-and-curve entries and returns the first curve whose ID
 * matches, or logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CurveEntry {
	public string ID;
	public AnimationCurve Curve;
}

public class CurveManager : MonoBehaviour {
	[SerializeField]
	private List<CurveEntry> m_CurveList;

	public AnimationCurve GetCurve(string id) {
		foreach (var curveEntry in m_CurveList) {
			if (curveEntry.ID == id) {
				return curveEntry.Curve;
			}
		}
		Debug.LogError("could not find AnimationCurve " + id);
		return null;
	}
}
