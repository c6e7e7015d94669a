/*
 * SliderUpdater whose NewSliderValue override has an empty body, so slider changes do nothing.
 */
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class SliderFlockerSlowSpeed : SliderUpdater 
{
    public override void NewSliderValue(float sliderValue)
    {
    }
}
