/*
 * Copies every new slider value into the shared BaseAttackBehaviour.MinSpeedAmount setting.
 */
using UnityEngine;
using PELVAVIO.Combat.CharacterBehaviour;

public class SliderFlockerFastSpeed : SliderUpdater
{
	public override void NewSliderValue(float sliderValue)
	{
		BaseAttackBehaviour.MinSpeedAmount = sliderValue;
	}
}
