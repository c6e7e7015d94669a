/*
 * Mirrors a uGUI Toggle's state into the Animator bool parameters Highlight, Press, Active and
 * Disable, and sets each one only if the controller declares it. Awake scans the controller's
 * parameters once, records which of them exist, writes the starting Disable and Active values and
 * subscribes to onValueChanged. From then on Active follows isOn, and OnActive or OnInactive fires
 * on each change. Pointer and selection overrides set Highlight and Press only while the toggle is
 * interactable. Submit sets Press and clears it one frame later through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(Animator))]
public class AnimatedToggle : Toggle
{
    /// <summary>
    /// These names must match the controller's bool parameter names exactly; a name the controller
    /// lacks is never written.
    /// </summary>
    const string BoolHighlight = "Highlight";
    const string BoolPress = "Press";
    const string BoolActive = "Active";
    const string BoolDisable = "Disable";

    Animator m_animator;

    public UnityEvent OnActive;
    public UnityEvent OnInactive;
    /// <summary>
    /// Each flag is true only when Awake found a parameter of that name, which guards every SetBool
    /// call below.
    /// </summary>
    bool hasHighlight;
    bool hasPress;
    bool hasActive;
    bool hasDisable;

    protected override void Awake()
    {
        base.Awake();

        m_animator = GetComponent<Animator>();

        foreach (AnimatorControllerParameter param in m_animator.parameters)
        {
            if (param.name == BoolHighlight)
            {
                hasHighlight = true;
            }

            if (param.name == BoolPress)
            {
                hasPress = true;
            }

            if (param.name == BoolActive)
            {
                hasActive = true;
            }

            if (param.name == BoolDisable)
            {
                hasDisable = true;
            }
        }

        // Set initial values
        SetBoolDisable(interactable);
        // Disable goes first, but its value also depends on isOn; see SetBoolDisable.
        SetBoolActive(isOn);

        // Keep the animator in sync whenever the toggle value changes
        onValueChanged.AddListener(OnToggleValueChanged);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Re-applies isOn each time the component is enabled, not only when the value changes.
        SetBoolActive(isOn);
    }

    void OnToggleValueChanged(bool isOnParam)
    {
        SetBoolActive(isOnParam);

        if (isOnParam) {
            // A null event is skipped, so a toggle with no handlers assigned still animates.
            if (OnActive != null) {
                OnActive.Invoke();
            }
        } else {
            if (OnInactive != null) {
                OnInactive.Invoke();
            }
        }
    }

    /// <summary>
    /// Overridden so that every interactability check, including those in the pointer and submit
    /// handlers, also refreshes Disable as a side effect.
    /// </summary>
    public override bool IsInteractable()
    {
        bool retVal = base.IsInteractable();
        SetBoolDisable(retVal);
        return retVal;
    }

    public void UpdateState()
    {
        SetBoolDisable(interactable);
        SetBoolActive(isOn);
    }

    /// <summary>
    /// Runs after an animation has written serialized properties, and re-applies Disable over them.
    /// </summary>
    protected override void OnDidApplyAnimationProperties()
    {
        base.OnDidApplyAnimationProperties();

        SetBoolDisable(interactable);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (IsInteractable() && hasHighlight) {
            m_animator.SetBool(BoolHighlight, true);
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (IsInteractable() && hasHighlight) {
            m_animator.SetBool(BoolHighlight, false);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (IsInteractable() && hasPress) {
            m_animator.SetBool(BoolPress, true);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (IsInteractable() && hasPress) {
            m_animator.SetBool(BoolPress, false);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if(IsInteractable() && hasHighlight){
            m_animator.SetBool(BoolHighlight, true);
        }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        if(IsInteractable() && hasHighlight){
            m_animator.SetBool(BoolHighlight, false);
        }
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);

        // base.OnSubmit has already flipped isOn at this point, firing OnToggleValueChanged,
        // before the press animation starts.
        if (IsInteractable() == false) {
            return;
        }

        if(hasPress) {
            m_animator.SetBool(BoolPress, true);
        }

        StartCoroutine (OnSubmitFinished ());
    }

    /// <summary>
    /// Waits one frame so the animator sees Press as true for at least one update, since a submit
    /// has no matching pointer-up to clear it.
    /// </summary>
    IEnumerator OnSubmitFinished ()
    {
        yield return null;

        if(hasPress) {
            m_animator.SetBool(BoolPress, false);
        }
    }

    public void SetBoolDisable (bool setInteractable)
    {
        if (hasDisable) {
            // Disable is true only when the toggle is both non-interactable and off; for example,
            // interactable false with isOn true gives false.
            m_animator.SetBool(BoolDisable, !setInteractable && !isOn);
        }
    }

    void SetBoolActive (bool active)
    {
        if (hasActive) {
            m_animator.SetBool(BoolActive, active);
        }
    }
}
