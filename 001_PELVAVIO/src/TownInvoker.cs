using Chimera.UI;
using UnityEngine;

/// <summary>
/// An invoker for transitioning to the main town
/// </summary>
public class TownInvoker : MonoBehaviour
{
    /// <summary>
    /// Transition to the town
    /// </summary>
    public void GoToTown()
    {
        var mapUi = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
        // The availability check also covers a missing MapUI, so the call below never runs on
        // null.
        if (!IsTownAvailable(mapUi))
            return;

        mapUi.GoToTown();
    }

    /// <summary>
    /// Checks if the town transition is available to the player
    /// </summary>
    /// <param name="mapUi"></param>
    /// <returns></returns>
    private bool IsTownAvailable(MapUI mapUi)
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        // The tutorial counts as unfinished while the first-arrival dialog trigger still has
        // queued entries; an empty or absent list means it is done.
        bool isInTutorial = (DIContainer.Player.DialogRegistry.ContainsKey(PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown) && DIContainer.Player.DialogRegistry[PELVAVIO.Shared.vLatest.Generic.DialogTrigger.EnterTown].Count > 0);
        // Each check gates the jump: a null MapUI or UIRoot, the town substate, a transition,
        // locked or non-base input, or any held lock item all block it.
        return mapUi != null && !mapUi.IsInTownSubstate() && uiRoot != null && !uiRoot.IsInTransition() && !uiRoot.IsInputLockedInBaseState && uiRoot.IsInBaseState() && DIContainer.Player != null && !isInTutorial && DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_mapui") <= 0;
    }
}
