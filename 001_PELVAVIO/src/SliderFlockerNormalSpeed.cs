/*
 * SliderUpdater override that, on each new value, fetches the registered CoreGamePlayBase and
 * walks its player team's flocker list without changing any flocker; sliderValue is not read.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class SliderFlockerNormalSpeed : SliderUpdater
{
    public override void NewSliderValue(float sliderValue)
    {
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        List<FlockerCharacterController> flockers = coreGame.m_PlayerFlockerTeam.GetFlockerList();
        foreach (FlockerCharacterController contorller in flockers)
        {
        }
    }
}
