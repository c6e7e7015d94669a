/*
 * Builds combo box entries "Evolution: All", "Evolution: 0", "Evolution: 1" and "Evolution: 2".
 * Choosing one only sets that text on the first TextMeshProUGUI found on this object or its
 * children.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugFlockerEvolutionLoader : ComboBoxAction
{
    public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
    {
        Dictionary<string, ComboBoxItemAction> actionDict = new Dictionary<string, ComboBoxItemAction>();
        List<string> colorList = new List<string>() { "All", "0", "1", "2" };

        foreach (string color in colorList)
        {
            string data = string.Copy(color);

            ComboBoxItemAction comboBox = new ComboBoxItemAction(() =>
            {
                TMPro.TextMeshProUGUI buttonText = GetComponentInChildren<TMPro.TextMeshProUGUI>();
                if (buttonText != null)
                {
                    buttonText.text = "Evolution: " + data;
                }
            });
            actionDict.Add("Evolution: " + color, comboBox);
        }

        return actionDict;
    }
}
