/*
 * Base for the handler that SeperatedAxisScrollRect calls at each gesture stage. Every method here
 * is an empty virtual for subclasses to override. Awake caches the SeperatedAxisScrollRect that
 * must sit on the same GameObject.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(SeperatedAxisScrollRect))]
public class SeperatedAxisScrollRectHandler : MonoBehaviour
{
    protected SeperatedAxisScrollRect m_scrollRect;

    protected virtual void Awake()
    {
        m_scrollRect = GetComponent<SeperatedAxisScrollRect>();
    }

    public virtual void HandlePressed(PointerEventData eventData)
    {
    }

    public virtual void HandleUpOrDownDrag(PointerEventData eventData)
    {
    }

    public virtual void HandleLeftOrRightDrag(PointerEventData eventData)
    {
    }

    public virtual void StartDragUpOrDown(PointerEventData eventData)
    {
    }

    public virtual void StartDragLeftOrRight(PointerEventData eventData)
    {
    }

    public virtual void HandleDragUpOrDownReleased()
    {
    }
}
