/*
 * Responds to a new slider value by looking up the registered CoreGamePlayBase.
 */
using UnityEngine;

public class SliderFlockerDeaccelaration : SliderUpdater
{
	public override void NewSliderValue(float sliderValue)
	{
		CoreGamePlayBase cgl = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
	}
}
