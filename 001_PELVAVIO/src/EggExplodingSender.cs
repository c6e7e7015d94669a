/*
 * Records this object's position as the town's flocker position and clears the Gacha hut UI's
 * wait-for-hatch-explosion flag when the egg explodes.
 */
using UnityEngine;
using Chimera.UI;

public class EggExplodingSender : MonoBehaviour
{
	public void OnEggExplode()
	{
		MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>().SetFlockerPosition (transform.position); 
		UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
		UIChild child = root.GetUiChildForState("Gacha");
		GachaHutUI childScript = child.GetComponent<GachaHutUI>();
		childScript.m_WaitForHatchExplosion = false;
	}
}
