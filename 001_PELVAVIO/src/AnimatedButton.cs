/*
 * Drives an Animator's Highlight, Press and Disable bools from the button's pointer, selection,
 * submit and interactable events. Awake records which of the three bools the animator's controller
 * defines, and every SetBool is guarded by those flags, so parameters the controller lacks are
 * skipped. The handlers first call IsInteractable, which also syncs Disable, so a non-interactable
 * button leaves Highlight and Press untouched.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class AnimatedButton : Button {

	private const string BoolHighlight = "Highlight";
	private const string BoolPress = "Press";
	private const string BoolDisable = "Disable";

	private Animator m_animator;
	
	private bool hasHighlight;
	private bool hasPress;
	private bool hasDisable;
	
	override protected void Awake() {
		base.Awake();

		// The null check keeps an animator set by OverrideAnimator, which assigns the field before
		// rerunning Awake.
		if(m_animator == null) {
			m_animator = this.GetComponent<Animator>();
		}
		// A parameter counts as present when its name matches exactly; its type is not checked.
		foreach(AnimatorControllerParameter param in m_animator.parameters) {
			if(param.name == BoolHighlight) hasHighlight = true;
			if(param.name == BoolPress) hasPress = true;
			if(param.name == BoolDisable) hasDisable = true;
		}

		SetBoolDisable(this.interactable);
	}

	public void OverrideAnimator(Animator animator) {
		m_animator = animator;
		// Reruns the whole Awake, base call included, so the new animator's parameters are
		// scanned.
		this.Awake();
	}
	
	#region Interactable
	override public bool IsInteractable() {
		// Overriding the query lets every interactable check, including those in the handlers
		// below, also refresh the Disable bool.
		bool interactable = base.IsInteractable();
		SetBoolDisable(interactable);
		return interactable;
	}
	
	override protected void OnDidApplyAnimationProperties() {
		base.OnDidApplyAnimationProperties();
		SetBoolDisable(this.interactable);
	}
	#endregion
	
	#region Pointer
	override public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnPointerEnter(eventData);
		if(IsInteractable() && hasHighlight) {
			m_animator.SetBool(BoolHighlight, true);
		}
	}
	
	override public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnPointerExit(eventData);
		if(IsInteractable() && hasHighlight) {
			m_animator.SetBool(BoolHighlight, false);
		}
	}
	
	override public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnPointerDown(eventData);
		if(IsInteractable() && hasPress) {
			m_animator.SetBool(BoolPress, true);
		}
	}
	
	override public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData) {
		base.OnPointerUp(eventData);
		if(IsInteractable() && hasPress) {
			m_animator.SetBool(BoolPress, false);
		}
	}
	#endregion
	
	#region Selected
	// used for controller input
	override public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) {
		base.OnSelect(eventData);
		if(IsInteractable() && hasHighlight) {
			m_animator.SetBool(BoolHighlight, true);
		}
	}
	
	override public void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData) {
		base.OnDeselect(eventData);
		if(IsInteractable() && hasHighlight) {
			m_animator.SetBool(BoolHighlight, false);
		}
	}
	#endregion

	#region Click
	override public void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData) {
		base.OnSubmit(eventData);
		if(IsInteractable()) {
			if(hasPress) {
				m_animator.SetBool(BoolPress, true);
			}
			// Submit has no matching release event, so a coroutine clears Press afterwards.
			StartCoroutine(OnSubmitFinished());
		}
	}
	
	IEnumerator OnSubmitFinished() {
		// Waiting one frame means Press stays true for a single frame before being cleared.
		yield return null;
		if(hasPress) {
			m_animator.SetBool(BoolPress, false);
		}
	}
	#endregion

	#region disabling
	
	public void SetBoolDisable(bool setInteractable) {
		if(hasDisable) {
			// Stores the inverse: interactable true sets Disable false.
			m_animator.SetBool(BoolDisable, !setInteractable);
		}
	}
	#endregion
}
