/*
 * Mirrors a UI control's pointer, selection and submit events into bool parameters on the Animator
 * beside it, so an animation controller can show highlight, pressed, active and disabled looks.
 * Awake caches the Animator and an optional Selectable. Start then applies the active state, taken
 * from the Toggle's isOn when the Selectable is a Toggle, and after that the interactable state.
 * The event handlers write parameters only while the interactable flag is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
public class ButtonInteractionHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler, ISelectHandler, IDeselectHandler, ISubmitHandler
{
	#region Private Constants

    private const string BoolHighlight = "Highlight";
    private const string BoolPress = "Press";
    private const string BoolActive = "Active";
    private const string BoolDisable = "Disable";

	#endregion

	#region Private Fields

	/// <summary>
	/// Initial active state from the Inspector; when the Selectable is a Toggle, Start replaces it
	/// with the Toggle's isOn.
	/// </summary>
	[SerializeField] private bool m_active = false;
	[SerializeField] private bool m_interactable = true;

    private Selectable m_selectable = null;
    private Animator m_animator = null;

    #endregion
    #region Public Properties

    /// <summary>
    /// Setting this also syncs Selectable.interactable when one exists and writes Disable as the
    /// inverse, so it needs the Animator that Awake caches.
    /// </summary>
    public bool IsInteractable
    {
        get
        {
            return m_interactable;
        }
        set
        {
            m_interactable = value;
            if (m_selectable != null)
            {
                m_selectable.interactable = value;
            }

            SetBoolDisable(value);
        }
    }

    public bool IsActive
    {
        get
        {
            return m_active;
        }
        set
        {
            m_active = value;
            SetBoolActive(value);
        }
    }

	#endregion
    #region Event Handlers

    /// <summary>
    /// Each handler checks the serialized flag, not Selectable.interactable, so changing
    /// Selectable.interactable directly does not stop these animations.
    /// </summary>
    void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolHighlight, true);
        }
    }

    void IPointerExitHandler.OnPointerExit(PointerEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolHighlight, false);
        }
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolPress, true);
        }
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolPress, false);
        }
    }

    void ISelectHandler.OnSelect(BaseEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolHighlight, true);
        }
    }

    void IDeselectHandler.OnDeselect(BaseEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolHighlight, false);
        }
    }

    /// <summary>
    /// Submit arrives as a single event with no matching release, so Press is set here and cleared
    /// by a coroutine one frame later.
    /// </summary>
    void ISubmitHandler.OnSubmit(BaseEventData eventData)
    {
        if (IsInteractable)
        {
            m_animator.SetBool(BoolPress, true);
            StartCoroutine(OnSubmitFinished());
        }
    }

	#endregion
	#region MonoBehaviour Methods

    private void Awake()
    {
        m_selectable = GetComponent<Selectable>();
        m_animator = GetComponent<Animator>();
    }

    private void Start()
    {
        // Listening to onValueChanged keeps Active in step with later Toggle changes, not only
        // with its state at Start.
        if (m_selectable != null && m_selectable is Toggle)
        {
            (m_selectable as Toggle).onValueChanged.AddListener(OnToggleValueChanged);
            IsActive = (m_selectable as Toggle).isOn;
        }
        else
        {
            IsActive = m_active;
        }
        IsInteractable = m_interactable;
    }

	#endregion
	#region Callbacks

    private void OnToggleValueChanged(bool isOn)
    {
        IsActive = isOn;
    }

    private System.Collections.IEnumerator OnSubmitFinished()
    {
        // Yielding null resumes on the next frame, which leaves Press set for exactly one frame.
        yield return null;
        m_animator.SetBool(BoolPress, false);
    }

	#endregion

    private void SetBoolActive(bool active)
    {
        m_animator.SetBool(BoolActive, active);
    }

    private void SetBoolDisable(bool interactable)
    {
        m_animator.SetBool(BoolDisable, !interactable);
    }
}
