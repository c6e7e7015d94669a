/*
 * SliderUpdater whose NewSliderValue override fetches the registered CoreGamePlayBase. It then
 * walks the pig list and the player team's flocker list in turn, leaving every controller
 * unchanged and never reading sliderValue.
 */
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.UI;

public class SliderPigPushModifier : SliderUpdater
{
    public override void NewSliderValue(float sliderValue)
    {
        CoreGamePlayBase coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        List<PigCharacterController> pigs = coreGame.GetPigList();
        foreach (PigCharacterController contorller in pigs)
        {
        }

        List<FlockerCharacterController> flockers = coreGame.m_PlayerFlockerTeam.GetFlockerList();
        foreach (FlockerCharacterController contorller in flockers)
        {
        }
    }
}
