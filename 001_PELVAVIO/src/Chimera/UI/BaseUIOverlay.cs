/*
 * Runs an overlay's show and hide animations on the Animator's "Visibility" layer and calls
 * virtual hooks at each stage for subclasses to override. ShowUIOverlay and HideUIOverlay each
 * start a coroutine that returns at once if the layer already shows the target state. Otherwise it
 * waits for the layer to settle in the opposite state, fires the trigger, waits for the target
 * state and calls the hooks around it. Hiding ends by deactivating the GameObject. Awake caches
 * the Animator and Canvas that every other member uses.
 */
using UnityEngine;
using System.Collections;

namespace Chimera.UI
{
	[RequireComponent(typeof(Animator))]
	[RequireComponent(typeof(Canvas))]
	public class BaseUIOverlay : MonoBehaviour
	{
		protected Animator m_Animator;
		protected Canvas m_Canvas;

		/// <summary>
		/// Added to overlayZ in SetDepth; with the default 10, an overlayZ of 5 gives a plane
		/// distance of 15.
		/// </summary>
		[SerializeField]
		protected float m_LayerPlaneOffsetToOverlay = 10;

		protected virtual void Awake()
		{
			m_Animator = GetComponent<Animator>();
			m_Canvas = GetComponent<Canvas>();
		}

		public virtual void OnStartShow() {}

		public virtual void OnShown() {}

		public virtual void OnStartHide() {}

		public virtual void OnHidden() {}


		public void ShowUIOverlay()
		{
			StartCoroutine(ShowUIOverlayCoroutine());
		}

		public void HideUIOverlay()
		{
			StartCoroutine(HideUIOverlayCoroutine());
		}
		
		private IEnumerator ShowUIOverlayCoroutine()
		{
			// This early check reads the same "Visibility" layer index as the waits below.
			if (m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Visible") == true)
			{
				yield break;
			}

			// A Show issued during a hide waits here until the hide has finished, rather than
			// firing its trigger during the transition.
			while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) || m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == false)
			{
				yield return null;
			}
			
			OnStartShow();
			
			m_Animator.SetTrigger("Show");

			while(m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Visible") == false)
			{
				yield return null;
			}

			OnShown();
		}

		private IEnumerator HideUIOverlayCoroutine()
		{
			if (m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == true)
			{
				yield break;
			}

			while (m_Animator.IsInTransition(m_Animator.GetLayerIndex("Visibility")) || m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Visible") == false)
			{
				yield return null;
			}
			
			m_Animator.SetTrigger("Hide");
			OnStartHide();

			while(m_Animator.GetCurrentAnimatorStateInfo((m_Animator.GetLayerIndex("Visibility"))).IsName("Hidden") == false)
			{
				yield return null;
			}
			
			OnHidden();
			
			// Once deactivated, the object must be reactivated before ShowUIOverlay is called
			// again, because Unity cannot start a coroutine on an inactive GameObject.
			gameObject.SetActive(false);
		}

		public virtual void SetDepth(float overlayZ, string sortingLayerName)
		{
			m_Canvas.planeDistance = m_LayerPlaneOffsetToOverlay + overlayZ;
			m_Canvas.sortingLayerName = sortingLayerName;
		}

	}
}
