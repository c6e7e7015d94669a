using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers one entry per AdInvocationType name. Choosing an entry stores that value as the ads
/// manager's pause-screen invocation and shows it in the label.
/// </summary>
public class DebugAdInvocationLoader : ComboBoxAction
{    
    [SerializeField]
    private TextMeshProUGUI m_label;

	public void Awake () {
		m_label.text = DIContainerHatch.HatchAdsManager.m_AdInvocationToUseForPauseScreen.ToString();
	}
	
	public override Dictionary<string, ComboBoxItemAction> GetComboBoxItemActions()
	{
		var result = new Dictionary<string, ComboBoxItemAction>();

		var invocationTypes = Enum.GetNames(typeof(AdInvocationType));

		for (var i = 0; i < invocationTypes.Length; i++)
		{
			// invocationType is declared inside the loop, so each lambda captures its own value
			// rather than the last one.
			var invocationType = (AdInvocationType) Enum.Parse(typeof(AdInvocationType), invocationTypes[i]);
			var action = new ComboBoxItemAction(() =>
			{
				DIContainerHatch.HatchAdsManager.m_AdInvocationToUseForPauseScreen = invocationType;
				m_label.text = DIContainerHatch.HatchAdsManager.m_AdInvocationToUseForPauseScreen.ToString();
			});
			result.Add(invocationType.ToString(), action);
		}

		return result;
	}
}
