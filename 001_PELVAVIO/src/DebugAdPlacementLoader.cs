using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers every ad placement entry as a choice. Picking one only changes the label text.
/// </summary>
public class DebugAdPlacementLoader : ComboBoxAction
{    
    [SerializeField]
    private TextMeshProUGUI m_label;


	public void Awake () {
		// Throws if the placement list is empty.
		m_label.text = AdPlacement.GetAllEntrysAsList()[0];
	}
	
	public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
	{
		var result = new Dictionary<string, ComboBoxItemAction>();

		var inovcationTypes = AdPlacement.GetAllEntrysAsList();

		for (var i = 0; i < inovcationTypes.Count; i++)
		{
			var invocationType = inovcationTypes[i];
			var temp = invocationType;
			var action = new ComboBoxItemAction((() =>
			{
				m_label.text = temp;
			}));
			// Dictionary.Add throws if the same entry appears twice.
			result.Add(inovcationTypes[i], action);
		}

		return result;
	}
}
