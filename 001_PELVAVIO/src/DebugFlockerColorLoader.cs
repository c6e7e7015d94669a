/*
 * Builds combo box entries from "Color: All" to "Color: Crystal". Picking one only writes that
 * text to the first TextMeshProUGUI found on this object or its children.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugFlockerColorLoader : ComboBoxAction
{
    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();
        List<string> colorList = new List<string>() { "All", "Red", "Yellow", "Blue", "Black", "White", "Crystal" };
        
        foreach (string color in colorList)
        {
            // Each lambda captures its own string, so every entry shows its own color.
            string data = string.Copy(color);

            ComboBoxItemAction comboBox = new ComboBoxItemAction(() =>
            {
                TMPro.TextMeshProUGUI buttonText = GetComponentInChildren<TMPro.TextMeshProUGUI>();
                // When no TextMeshProUGUI is found, the choice has no visible effect.
                if (buttonText != null)
                {
                    buttonText.text = "Color: " + data;
                }
            });
            actionDict.Add("Color: " + color, comboBox);
        }

        return actionDict;
    }
}
