/*
 * An Image subclass whose clip-rect override passes straight through to Image.
 */
using UnityEngine;

namespace UnityEngine.UI
{
	public class ImageWithRotationCorrection : Image
	{
		public override void SetClipRect(Rect clipRect, bool validRect)
		{
			base.SetClipRect(clipRect, validRect);
		}
	}
}
