/*
 * A RectMask2D subclass holding a serialized transform; its disable and clipping overrides call
 * straight through to RectMask2D.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class RectMask2DWithRotationCorrection : RectMask2D
	{
		[SerializeField]
		private Transform m_rotationToCompensate;

		protected RectMask2DWithRotationCorrection()
		{
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}

		public override void PerformClipping()
		{
			base.PerformClipping();
		}
	}
}
