/*
 * Base for toast views that fill themselves only when the incoming toast type exactly matches
 * their serialized state name; any other type is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Chimera.UI
{
	public abstract class BaseUIToast : MonoBehaviour
	{
		[SerializeField]
		private string m_StateName;
		
		public void SetToastContent(string type, Dictionary<string, string> parameters)
		{
			if(type != m_StateName)
			{
				return;
			}
			SetToastContentForThisState(parameters);
		}

		protected abstract void SetToastContentForThisState(Dictionary<string, string> parameters);
	}
}
