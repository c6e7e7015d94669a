/*
 * SliderUpdater whose NewSliderValue override only looks up the registered CoreGamePlayBase;
 * neither that result nor sliderValue is used afterwards.
 */
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class SliderPigDeaccelaration : SliderUpdater
{
    public override void NewSliderValue(float sliderValue)
    {
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
    }
}
