/*
 * Methods for shop purchases to refresh scout visuals: the scouts shown in town and the
 * available-scouts display.
 */
using Chimera.UI;
using UnityEngine;

public class ShopCallbacks : MonoBehaviour
{
    public void UpdateScoutsInTown()
    {
        var town = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreTownState>();
        // Does nothing while the town object is inactive in the hierarchy.
        if (!town.gameObject.activeInHierarchy) return;

        town.UpdateScoutsInTown();
    }

    public void UpdateScoutDisplay()
    {
        var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        if (uiRoot == null)
        {
            return;
        }

        // Does nothing when no element is registered for that state or when it is not an
        // AvailableScoutsDisplay.
        var display = uiRoot.GetUIElementForState("AvailableScoutsDisplay") as AvailableScoutsDisplay;
        if (display == null) return;

        display.UpdateScoutDisplay();
    }
}
