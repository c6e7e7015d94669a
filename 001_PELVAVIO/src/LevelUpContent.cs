/*
 * Exposes an inspector-assigned Canvas through a read-only property.
 */
using UnityEngine;

public class LevelUpContent : MonoBehaviour
{
	public Canvas Canvas
	{
		get
		{
			return this.m_canvas;
		}
		private set
		{
			this.m_canvas = value;
		}
	}

	[SerializeField]
	private Canvas m_canvas;
}
