// Stands in for the game engine: the UI event system (UnityEngine.EventSystems). Nothing is drawn, so
// raycasts find nothing; the host delivers taps and drags with EngineHost.Click/Dispatch.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }

	public class BaseEventData
	{
		private readonly EventSystem m_eventSystem;

		public BaseEventData(EventSystem eventSystem) { m_eventSystem = eventSystem; }

		public GameObject selectedObject
		{
			get { return m_eventSystem == null ? m_selected : m_eventSystem.currentSelectedGameObject; }
			set
			{
				m_selected = value;
				if (m_eventSystem != null) m_eventSystem.SetSelectedGameObject(value);
			}
		}

		private GameObject m_selected;
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public bool dragging { get; set; }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public float distance;
		public Vector3 worldPosition;
	}

	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		protected virtual void OnCanvasGroupChanged() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }

		internal void CanvasGroupChanged() { OnCanvasGroupChanged(); }
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_systems = new List<EventSystem>();
		private GameObject m_selected;

		// The most recently enabled one.
		public static EventSystem current
		{
			// Unity returns the first system in its list rather than the last, and setting null
			// there logs an error instead of forgetting every system as this stub does.
			get { return s_systems.Count > 0 ? s_systems[s_systems.Count - 1] : null; }
			set
			{
				if (value == null) s_systems.Clear();
				else
				{
					s_systems.Remove(value);
					s_systems.Add(value);
				}
			}
		}

		public GameObject currentSelectedGameObject { get { return m_selected; } }

		// The old selection hears OnDeselect, the new one OnSelect.
		public void SetSelectedGameObject(GameObject selected)
		{
			if (m_selected == selected) return;
			// This data has no event system, so its selectedObject reads null, and the new
			// selection is stored before OnDeselect runs; Unity passes data tied to the system and
			// fires OnDeselect while the old object is still current.
			BaseEventData data = new BaseEventData(null);
			GameObject previous = m_selected;
			m_selected = selected;
			if (previous != null) EngineHost.Dispatch<IDeselectHandler>(previous, h => h.OnDeselect(data));
			if (selected != null) EngineHost.Dispatch<ISelectHandler>(selected, h => h.OnSelect(data));
		}

		// Nothing is drawn, so a ray hits nothing.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }

		protected override void OnEnable()
		{
			base.OnEnable();
			current = this;
		}

		protected override void OnDisable()
		{
			s_systems.Remove(this);
			base.OnDisable();
		}
	}

	public abstract class BaseRaycaster : UIBehaviour
	{
		public virtual int sortOrderPriority { get { return int.MinValue; } }
	}

	public class PhysicsRaycaster : BaseRaycaster
	{
	}
}
