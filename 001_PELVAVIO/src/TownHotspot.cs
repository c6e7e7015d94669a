/*
 * Invokes the inspector-assigned click event only when the registered town state exists and
 * reports that input is possible.
 */
using UnityEngine;
using UnityEngine.Events;

public class TownHotspot : MonoBehaviour
{
	[SerializeField] private UnityEvent OnClickedEvent;

	public void OnHotspotClicked()
	{
		CoreTownState townState = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();

		if (OnClickedEvent != null && townState != null && townState.IsInputPossible())
			OnClickedEvent.Invoke();
	}
}
