using UnityEngine;
using System;
using System.Collections.Generic;
using Bellanor.UI;


namespace Chimera.UI
{
	/// <summary>
	/// Can be added to UiChild objects to enable/disable its chilld UIElements only.
	/// The state names are following a hard coded rule:
	/// The containing UiChild obj. name is always used as a prefix to a substate name,
	/// E.g. MissionRewardScreen + Addition = MissionRewardScreenAddition
	/// </summary>
	[Serializable]
	public class UIElementInfoContainer
	{
		public string m_UiElement;
		public bool m_Enabled;

		public string m_Substate;
		public List<UIElementSubstateInfo> m_SubstateInfos = new  List<UIElementSubstateInfo>();
	}

	[Serializable]
	public class UIElementSubstateInfo
	{
		public string m_UiElementSubstate;
		public bool m_Enabled; 
	}

	[RequireComponent(typeof(UIChild))]
	public class UIElementInfo : MonoBehaviour
	{
		[SerializeField]
		private List<UIElementInfoContainer> m_elementInfos = new List<UIElementInfoContainer>();

		private UIChild m_uiChild;					

		private void Awake()
		{
			m_uiChild = GetComponent<UIChild>();
		}

		public void HideAllElements()
		{
			foreach (UIElementInfoContainer uiElementInfo in m_elementInfos)
			{
				// Hides only the elements listed here, not every element of the root.
				m_uiChild.HideUIElement(uiElementInfo.m_UiElement);
			}
		}

		// Only UIElements with an ApplySubstate() function currently use the substate
		public void ApplyElementInfos(bool focus, string substate)
		{
			//Null check
			if (m_uiChild == null)
			{
				Debug.LogError("[UIElementInfo] no ui Child set - return");
				return;
			}
			
			//disable all elements that can be disabled but are not listed in the UIElementIinfoContainer
			List<BaseUIElement> nonAlwaysShowedUiElements = m_uiChild.UiRoot.GetNonAlwaysShowedUiElements();
			//Step One, disable all elements that are not included in the UIElementInfoContainer
			foreach (BaseUIElement uiElement in nonAlwaysShowedUiElements)
			{
				bool isIncluded = false;
				foreach (UIElementInfoContainer uiElementInfo in m_elementInfos)
				{
					if (uiElementInfo.m_UiElement != uiElement.name)
					{
						continue;
					}
					
					//If this point is reached, the element is included in the uiElementInfoContainer list
					isIncluded = true;
					break;
				}
				
				if (isIncluded)
					continue;
					
			    m_uiChild.HideUIElement(uiElement.name);
			}

			//Now run through the UIElementInfoContainer and show or hide elements properly
			foreach (UIElementInfoContainer uiElementInfo in m_elementInfos)
			{
				// Only entries whose substate matches are applied; an empty substate matches
				// entries with an empty m_Substate.
				if (substate != uiElementInfo.m_Substate)
				{
					continue;
				}

				if (focus)
				{
					if (uiElementInfo.m_Enabled)
					{
						m_uiChild.ShowUIElement(uiElementInfo.m_UiElement);
					}
					else
					{
						m_uiChild.HideUIElement(uiElementInfo.m_UiElement);
					}
				}
				else if (uiElementInfo.m_Enabled)
				{
					m_uiChild.HideUIElement(uiElementInfo.m_UiElement);
				}


				//Now handling the state of UIELements who contain a state and are only active if their parent UIChild (this) and their parent UIElement are active
				foreach (var substateInfo in uiElementInfo.m_SubstateInfos)
				{
					if (focus)
					{
						if (substateInfo.m_Enabled)
						{
							m_uiChild.ShowUIElement(uiElementInfo.m_UiElement + "." + substateInfo.m_UiElementSubstate);
						}
						else
						{
							m_uiChild.HideUIElement(uiElementInfo.m_UiElement + "." + substateInfo.m_UiElementSubstate);
						}
					}
				}
				
			}
		}
		
		//Calls the one above without a subsate
		public void ApplyElementInfos(bool focus)
		{
			ApplyElementInfos(focus, String.Empty);
		}
	}
}
