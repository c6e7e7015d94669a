/*
 * Toast view that copies the optional "Content" and "Header" parameters into its two text fields
 * and activates each field it fills; an absent key leaves that field as it was.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Chimera.UI
{
	public class GenericUIToast : BaseUIToast
	{
		[SerializeField]
		private TextMeshProUGUI m_genericText;
		[SerializeField]
		private TextMeshProUGUI m_genericHeader;

		protected override void SetToastContentForThisState(Dictionary<string, string> parameters)
		{
			// Null or empty parameters change nothing.
			if(parameters == null || parameters.Count == 0)
			{
				return;
			}

			string value = string.Empty;


			if (parameters.TryGetValue("Content", out value))
			{
				m_genericText.text = value;
				m_genericText.gameObject.SetActive(true);
			}
			if(parameters.TryGetValue("Header", out value))
			{
				m_genericHeader.text = value;
				m_genericHeader.gameObject.SetActive(true);
			}
		}
	}
}
