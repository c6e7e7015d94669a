/*
 * A ScrollRect that sorts each gesture into a horizontal drag, a vertical drag or a plain press,
 * using the drag accumulated since the press. OnInitializePotentialDrag records the pressed Button
 * and its SeperatedAxisScrollRectContent as DraggedObject. OnDrag sums deltas until one axis
 * passes its screen-scaled threshold, then keeps that mode until the gesture ends. Horizontal
 * drags scroll the content through the base ScrollRect; vertical drags and presses go to the
 * SeperatedAxisScrollRectHandler in m_inputHandler. OnEndDrag clears the item's visual flags,
 * tells the handler about a press or a vertical release, then resets the accumulated drag and
 * DraggedObject. The BaseEventData overloads cast to PointerEventData and forward to the
 * overrides.
 */
using System;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Animator = UnityEngine.Animator;
using Button = UnityEngine.UI.Button;
using Input = UnityEngine.Input;
using Screen = UnityEngine.Screen;
using Vector2 = UnityEngine.Vector2;

public class SeperatedAxisScrollRect : UnityEngine.UI.ScrollRect
{
    #region Old Fields
    
    /// <summary>
    /// Pixel distance an axis must exceed before a mode is chosen, given for a 1024-pixel-wide
    /// screen; Awake scales it into m_screenScaledMins.
    /// </summary>
    public Vector2 m_MinMagnitudeTillDrag = new Vector2(100, 100);
    public Vector2 m_ContributionVectorFromOtherAxis = new Vector2(0.125f, 0.75f);
    private TeamManagerState m_state;
    /// <summary>
    /// Sum of pointer deltas since the gesture began or since the last mode choice; cleared once a
    /// mode is chosen and when the drag ends.
    /// </summary>
    private Vector2 m_accumulatedDrag;
    /// <summary>
    /// Gesture mode, set to None on every new press and kept once OnDrag picks a drag mode.
    /// </summary>
    private InteractionType m_currentDragBehaviorType;
    private Button m_TargetedButton;
    [UnityEngine.SerializeField] private SeperatedAxisScrollRectHandler m_inputHandler;
    private Vector2 m_screenScaledMins;
    #endregion

    private float timeToLerp = 0.25f;
    private float m_cachedPos = 0;
    private float m_cachedTargetPos = 0;
    private float realPos;

    /// <summary>
    /// Content component of the pressed button, read by the handler during a vertical drag; cleared
    /// at the end of each drag that had one.
    /// </summary>
    public SeperatedAxisScrollRectContent DraggedObject
    {
        get;
        private set;
    }


    protected override void Awake()
    {
        base.Awake();
        // Width-only scaling, e.g. a 2048-pixel-wide screen gives factor 2, so the default (100,
        // 100) becomes (200, 200) pixels.
        var aspectRatioFactor = Screen.width / 1024f;
        m_screenScaledMins = m_MinMagnitudeTillDrag * aspectRatioFactor;
    }
    
    public void OnInitializePotentialDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        ((UnityEngine.UI.ScrollRect)this).OnInitializePotentialDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public override void OnInitializePotentialDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnInitializePotentialDrag(eventData);

        m_currentDragBehaviorType = InteractionType.None;

        // Without a selected object, only the mode reset above takes effect.
        if (eventData.selectedObject == null)
            return;

        m_TargetedButton = eventData.selectedObject.GetComponent<Button>();

        if (DraggedObject != null)
        {
            // Clears the flags of the previous item before a new one replaces it.
            DraggedObject.SetDragged(false);
            DraggedObject.SetPressed(false);
        }

        if (m_TargetedButton != null)
        {
            DraggedObject = m_TargetedButton.GetComponent<SeperatedAxisScrollRectContent>();
        }

        if (DraggedObject != null)
        {
            DraggedObject.SetPressed(true);
        }
    }

    public void OnBeginDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        ((UnityEngine.UI.ScrollRect)this).OnBeginDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public override void OnBeginDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // Counts the first delta toward the mode thresholds.
        m_accumulatedDrag += eventData.delta;

        if (DraggedObject != null)
        {
            DraggedObject.SetPressed(true);
        }
    }

    public void OnDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        ((UnityEngine.UI.ScrollRect)this).OnDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public override void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_accumulatedDrag += eventData.delta;

        // base.OnDrag is reached only in horizontal mode, so the content does not scroll while the
        // mode is undecided or vertical.
        switch (m_currentDragBehaviorType)
        {
            case InteractionType.None:
                if (IsValidLeftOrRightDrag())
                {
                    StartDragLeftOrRight(eventData);
                    // Starts counting again once a mode is locked in.
                    m_accumulatedDrag = Vector2.zero;
                }
                else if (IsValidUpOrDownDrag())
                {
                    StartDragUpOrDown(eventData);
                    m_accumulatedDrag = Vector2.zero;
                }

                break;


            case InteractionType.DragLeftOrRight:

                HandleLeftOrRightDrag(eventData);
                break;

            case InteractionType.DragUpOrDown:

                HandleUpOrDownDrag(eventData);
                break;

            case InteractionType.Press:
                HandlePressed(eventData);

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void HandlePressed(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_inputHandler.HandlePressed(eventData);
    }

    private void HandleUpOrDownDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_inputHandler.HandleUpOrDownDrag(eventData);
    }

    /// <summary>
    /// Only horizontal drags move the scroll content; the handler is notified afterward.
    /// </summary>
    private void HandleLeftOrRightDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDrag(eventData);

        m_inputHandler.HandleLeftOrRightDrag(eventData);
    }

    private bool IsValidUpOrDownDrag()
    {
        // Vertical unless x is at least 2.5 times y. With thresholds of 100, (40, 110) and (120,
        // 110) are both vertical, since 120 < 275.
        return UnityEngine.Mathf.Abs(m_accumulatedDrag.y) > m_screenScaledMins.y && UnityEngine.Mathf.Abs(m_accumulatedDrag.x) < UnityEngine.Mathf.Abs(m_accumulatedDrag.y * 2.5f);
    }

    private bool IsValidLeftOrRightDrag()
    {
        // Needs |x| > 2.5·|y|, e.g. (120, 30) qualifies since 120 > 100 and 120 > 75. This and the
        // vertical test cannot both hold.
        return UnityEngine.Mathf.Abs(m_accumulatedDrag.x) > m_screenScaledMins.x && UnityEngine.Mathf.Abs(m_accumulatedDrag.x) > UnityEngine.Mathf.Abs(m_accumulatedDrag.y * 2.5f);
    }

    private void StartDragUpOrDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        m_currentDragBehaviorType = InteractionType.DragUpOrDown;

        if (DraggedObject != null)
        {
            DraggedObject.SetDragged(true);
        }

        if (m_TargetedButton != null)
        {
            // Making the button non-interactable stops the drag's release from counting as a
            // click; OnEndDrag enables it again.
            m_TargetedButton.interactable = false;
        }

        m_inputHandler.StartDragUpOrDown(eventData);
    }

    private void StartDragLeftOrRight(UnityEngine.EventSystems.PointerEventData eventData)
    {
        timeToLerp = 0.25f;
        m_cachedPos = horizontalNormalizedPosition;
        m_currentDragBehaviorType = InteractionType.DragLeftOrRight;

        if (m_TargetedButton != null)
        {
            m_TargetedButton.interactable = false;
        }

        m_inputHandler.StartDragLeftOrRight(eventData);

        // Adds the drag accumulated before the decision to this event's delta, then runs the base
        // begin-drag again now that horizontal scrolling is chosen.
        eventData.delta = eventData.delta + m_accumulatedDrag;
        base.OnBeginDrag(eventData);
    }
    
    public void OnEndDrag(UnityEngine.EventSystems.BaseEventData eventData)
    {
        ((UnityEngine.UI.ScrollRect)this).OnEndDrag(eventData as UnityEngine.EventSystems.PointerEventData);
    }

    public override void OnEndDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (m_TargetedButton != null)
        {
            m_TargetedButton.interactable = true;
        }

        if (DraggedObject == null)
        {
            base.OnEndDrag(eventData);
            m_accumulatedDrag = Vector2.zero;
            return;
        }

        DraggedObject.SetPressed(false);

        // Zero-time Update makes the animator re-evaluate at once after the pressed flag changes.
        var animator = DraggedObject.GetComponent<Animator>();
        if (animator != null)
        {
            animator.Update(0f);
        }

        if (m_currentDragBehaviorType != InteractionType.None)
        {
            DraggedObject.SetDragged(false);
        }


        // A drag that never passed a threshold counts as a press and goes to the handler; a
        // horizontal drag needs no extra handler call.
        if (m_currentDragBehaviorType == InteractionType.None)
        {
            m_currentDragBehaviorType = InteractionType.Press;

            DraggedObject.SetPressed(false);

            HandlePressed(eventData);
        }
        else if (m_currentDragBehaviorType == InteractionType.DragUpOrDown)
        {
            m_inputHandler.HandleDragUpOrDownReleased();
        }

        base.OnEndDrag(eventData);
        m_accumulatedDrag = Vector2.zero;
        DraggedObject = null;
    }
}
