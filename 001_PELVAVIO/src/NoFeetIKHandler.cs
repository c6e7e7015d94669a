/*
 * Offers feet IK on and off calls that take a transition time but do nothing.
 */
using UnityEngine;

public class NoFeetIKHandler : MonoBehaviour {

	public void SetFeetIKActive (float transitionTime) {
		
	}
	
	public void SetFeetIKInactive(float transitionTime)
	{
		
	}
}
