// Stands in for the game engine: the UI system (Canvas, CanvasGroup and UnityEngine.UI). Nothing is drawn
// or laid out; graphics keep their values. Buttons, toggles, sliders and scroll views react to the events
// the host sends (EngineHost.Click/Dispatch) and raise their UnityEvents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public string sortingLayerName
		{
			get { return SortingLayer.layers[sortingLayerID].name; }
			set { sortingLayerID = SortingLayer.GetLayerValueFromName(value); }
		}

		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
		public bool overrideSorting { get; set; }
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public Camera worldCamera { get; set; }

		/// <summary>
		/// Does nothing in this stub, since nothing is laid out; Unity's version brings every
		/// canvas's layout and geometry up to date right away.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}

	// Changing a value tells the UI behaviours on this object and below (OnCanvasGroupChanged).
	public class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private bool m_BlocksRaycasts = true;

		public float alpha { get { return m_Alpha; } set { if (m_Alpha != value) { m_Alpha = Mathf.Clamp01(value); Changed(); } } }
		public bool interactable { get { return m_Interactable; } set { if (m_Interactable != value) { m_Interactable = value; Changed(); } } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { if (m_BlocksRaycasts != value) { m_BlocksRaycasts = value; Changed(); } } }

		private void Changed()
		{
			foreach (UIBehaviour b in GetComponentsInChildren<UIBehaviour>())
			{
				UIBehaviour target = b;
				EngineHost.Run(() => target.CanvasGroupChanged());
			}
		}
	}

	public class CanvasRenderer : Component
	{
		private float m_alpha = 1f;

		public float GetAlpha() { return m_alpha; }
		public void SetAlpha(float alpha) { m_alpha = alpha; }
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}
	}
}

namespace UnityEngine.UI
{
	public enum CanvasUpdate
	{
		Prelayout,
		Layout,
		PostLayout,
		PreRender,
		LatePreRender,
		MaxUpdateValue
	}

	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;
		[SerializeField] private Material m_Material;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public CanvasRenderer canvasRenderer
		{
			get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
		}

	}

	public abstract class MaskableGraphic : Graphic
	{
		/// <summary>
		/// Empty in this stub, so nothing gets clipped; Unity hands the rectangle to the
		/// CanvasRenderer, which then clips the drawing.
		/// </summary>
		public virtual void SetClipRect(Rect clipRect, bool validRect) { }
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public Type type { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public TextAnchor alignment { get; set; }
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		[SerializeField] private bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		// Not interactable when a CanvasGroup above says so.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			// Checks every ancestor's CanvasGroup. Unity stops climbing at a group whose
			// ignoreParentGroups is set, and this stub's CanvasGroup has no such setting.
			for (Transform t = transform; (object)t != null; t = t.parent)
			{
				CanvasGroup g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled && !g.interactable) return false;
			}
			return true;
		}

		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}

		protected virtual void OnDidApplyAnimationProperties() { }
		/// <summary>
		/// These handlers are empty in this stub. In Unity, Selectable also selects the object on
		/// pointer down and plays its colour or sprite transitions on these events.
		/// </summary>
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
		public virtual void OnSelect(BaseEventData eventData) { }
		public virtual void OnDeselect(BaseEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		private void Press()
		{
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}

		/// <summary>
		/// Ignores which pointer button was used. Unity's Button responds to the left button only.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		[SerializeField] private bool m_IsOn;
		[SerializeField] private ToggleGroup m_Group;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				if (m_Group != null) m_Group.m_toggles.Remove(this);
				m_Group = value;
				if (m_Group != null && isActiveAndEnabled) m_Group.Register(this);
			}
		}

		// Turning one of a group on turns the others off; the last one on may only go off if the group allows it.
		public bool isOn
		{
			get { return m_IsOn; }
			set { Set(value, true); }
		}

		private void Set(bool value, bool notify)
		{
			if (m_IsOn == value) return;
			if (!value && m_Group != null && !m_Group.allowSwitchOff && isActiveAndEnabled && !m_Group.AnyOtherOn(this)) return;
			m_IsOn = value;
			if (value && m_Group != null && isActiveAndEnabled) m_Group.TurnOthersOff(this);
			if (notify) onValueChanged.Invoke(m_IsOn);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Group != null) m_Group.Register(this);
		}

		protected override void OnDisable()
		{
			if (m_Group != null) m_Group.m_toggles.Remove(this);
			base.OnDisable();
		}

		private void Flip()
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}

		/// <summary>
		/// As with Button, any pointer button flips the toggle here. Unity's Toggle responds to the
		/// left button only.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Flip(); }
		public virtual void OnSubmit(BaseEventData eventData) { Flip(); }
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_toggles = new List<Toggle>();

		public bool allowSwitchOff { get; set; }

		internal void Register(Toggle toggle)
		{
			if (!m_toggles.Contains(toggle)) m_toggles.Add(toggle);
			if (toggle.isOn) TurnOthersOff(toggle);
		}

		internal bool AnyOtherOn(Toggle toggle) { return m_toggles.Exists(t => t != toggle && t.isOn); }

		internal void TurnOthersOff(Toggle on)
		{
			foreach (Toggle t in m_toggles.ToArray())
			{
				if (t != on && t.isOn)
				{
					bool allow = allowSwitchOff;
					allowSwitchOff = true;
					t.isOn = false;
					allowSwitchOff = allow;
				}
			}
		}

		public void SetAllTogglesOff()
		{
			bool allow = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle t in m_toggles.ToArray()) t.isOn = false;
			allowSwitchOff = allow;
		}
	}

	/// <summary>
	/// Unlike Unity's Slider, this one handles no pointer or drag events, so it only moves when
	/// code sets value.
	/// </summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float>
		{
		}

		[SerializeField] private float m_MinValue;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private bool m_WholeNumbers;
		[SerializeField] private float m_Value;

		public SliderEvent onValueChanged = new SliderEvent();

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, false); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, false); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, false); } }

		// Kept within minValue..maxValue, rounded when wholeNumbers.
		public float value { get { return m_Value; } set { Set(value, true); } }

		private void Set(float input, bool notify)
		{
			float v = Mathf.Clamp(input, Math.Min(m_MinValue, m_MaxValue), Math.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (notify) onValueChanged.Invoke(v);
		}
	}

	// Drags move the content; there is no inertia or elastic motion.
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType
		{
			Unrestricted,
			Elastic,
			Clamped
		}

		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] private RectTransform m_Content;
		[SerializeField] private RectTransform m_Viewport;
		[SerializeField] private bool m_Horizontal = true;
		[SerializeField] private bool m_Vertical = true;
		[SerializeField] private MovementType m_MovementType = MovementType.Elastic;
		private bool m_dragging;

		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }
		public MovementType movementType { get { return m_MovementType; } set { m_MovementType = value; } }
		public Vector2 velocity { get; set; }
		public bool inertia { get; set; } = true;

		private RectTransform View { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set
			{
				SetNormalized(0, value.x);
				SetNormalized(1, value.y);
			}
		}

		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(0, value); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(1, value); } }

		// 0 when the content's low edge is at the view's low edge, 1 when its high edge is at the view's high edge.
		private float GetNormalized(int axis)
		{
			if (m_Content == null || View == null) return 0f;
			Rect view = View.rect, content = m_Content.rect;
			float viewMin = view.min[axis], viewSize = view.size[axis];
			float contentMin = m_Content.localPosition[axis] + content.min[axis], contentSize = content.size[axis];
			if (contentSize <= viewSize) return viewMin > contentMin ? 1f : 0f;
			return (viewMin - contentMin) / (contentSize - viewSize);
		}

		private void SetNormalized(int axis, float value)
		{
			if (m_Content == null || View == null) return;
			Rect view = View.rect, content = m_Content.rect;
			float hidden = Math.Max(0f, content.size[axis] - view.size[axis]);
			Vector3 p = m_Content.localPosition;
			float newPos = view.min[axis] - value * hidden - content.min[axis];
			if (Math.Abs(p[axis] - newPos) < 0.01f) return;
			p[axis] = newPos;
			m_Content.localPosition = p;
			onValueChanged.Invoke(normalizedPosition);
		}

		public void StopMovement() { velocity = Vector2.zero; }

		public virtual void Rebuild(CanvasUpdate executing) { }

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { velocity = Vector2.zero; }

		/// <summary>
		/// Any pointer button starts a drag here. Unity's ScrollRect ignores drags that are not
		/// made with the left button.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (IsActive()) m_dragging = true;
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_dragging || !IsActive() || m_Content == null) return;
			Vector2 d = eventData.delta;
			if (!m_Horizontal) d.x = 0f;
			if (!m_Vertical) d.y = 0f;
			m_Content.anchoredPosition += d;
			if (m_MovementType == MovementType.Clamped) normalizedPosition = Clamp01(normalizedPosition);
			onValueChanged.Invoke(normalizedPosition);
		}

		public virtual void OnEndDrag(PointerEventData eventData)
		{
			m_dragging = false;
			if (m_MovementType != MovementType.Unrestricted) normalizedPosition = Clamp01(normalizedPosition);
		}

		private static Vector2 Clamp01(Vector2 v) { return new Vector2(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y)); }
	}

	public class GraphicRaycaster : BaseRaycaster
	{
		public override int sortOrderPriority { get { return base.sortOrderPriority; } }
	}

	public class RectMask2D : UIBehaviour
	{
		public virtual void PerformClipping() { }
	}

	public class CanvasScaler : UIBehaviour
	{
		public float scaleFactor { get; set; } = 1f;
	}

	public class LayoutElement : UIBehaviour
	{
		public float minWidth { get; set; } = -1f;
		public float preferredWidth { get; set; } = -1f;
		public float preferredHeight { get; set; } = -1f;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public TextAnchor childAlignment { get; set; }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class ContentSizeFitter : UIBehaviour
	{
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Does nothing in this stub. Unity queues the layout under the rectangle for a rebuild.
		/// </summary>
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}
}
