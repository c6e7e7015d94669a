using UnityEngine;
using UnityEngine.UI;

namespace Chimera.UI
{
	/// <summary>
	/// Overlay that shows a frozen blurred capture and hides a tagged object, such as the HUD,
	/// while it is fully visible.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class UIOverlayBlurred : BaseUIOverlay
	{
		[SerializeField]
		RenderTexture renderTexture;

		[SerializeField]
		RawImage rawImage;

		[SerializeField]
		string currentCameraTag;

		[SerializeField]
		string toDisableTag;

		/// <summary>
		/// The camera whose picture we want to blur
		/// </summary>
		private Camera m_currentCamera;

		/// <summary>
		/// The camera we want to disable to blur the other camera
		/// </summary>
		private Camera m_cameraToDisable;

		/// <summary>
		/// A texture rendered by the current camera and use to blur the camera render
		/// </summary>
		RenderTexture tempTexture;

		/// <summary>
		/// The class used to create the blur effect
		/// </summary>
		ScreenBlur m_blurEffect;

		/// <summary>
		/// The game object to disable (eg: hud)
		/// </summary>
		GameObject m_disabledGameObject;

		protected override void Awake()
		{
			base.Awake();
			m_blurEffect = GetComponent<ScreenBlur>();
		}

		public override void OnStartShow()
		{
			base.OnStartShow();
			m_disabledGameObject = GameObject.FindGameObjectWithTag(toDisableTag);
			// Turning the blur on and then straight off captures one frame and restores the
			// original camera, so only the frozen image remains.
			m_blurEffect.SetBlur(true, null);
			m_blurEffect.SetBlur(false, null);
		}

		public override void OnShown()
		{
			base.OnShown();
			if(m_disabledGameObject != null)
			{
				// The tagged object is hidden only once the overlay fully covers it, so it never
				// disappears before the overlay is in place.
				m_disabledGameObject.SetActive(false);
			}
		}

		public override void OnStartHide()
		{
			base.OnStartHide();
			if(m_disabledGameObject != null)
			{
				// Brought back as the hide starts, so it is already visible under the fading
				// overlay.
				m_disabledGameObject.SetActive(true);
			}
		}
		
		public override void OnHidden()
		{
			base.OnHidden();
		}
		
	}
}
