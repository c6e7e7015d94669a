/*
 * Turns a horizontal ScrollRect into a carousel that settles on one child of its content at a
 * time, and can light a matching pagination Animator. Init, or Start when initOnStart is set,
 * caches the ScrollRect and runs UpdateElementCount. That call computes a target anchored position
 * for each child, maps children to indicators, picks the active child and resizes the content. The
 * drag callbacks decide when to pick a new active child from the nearest target, and Update then
 * eases the content toward it. m_elementPositions is the lookup shared by the selection,
 * pagination and snapping methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class HorizontalScrollSnap : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
	#region Private Fields

	/// <summary>
	/// Only floor(elementsPerScreen / 2) is used, to pad the content width; a value of 3 gives one
	/// padding slot.
	/// </summary>
	[SerializeField] private int m_elementsPerScreen = 3;
	[SerializeField] private float m_velocityThreshold = 10f;
	/// <summary>
	/// Multiplied by Time.deltaTime to form the Lerp factor each frame; a value of 5 at 60 fps
	/// moves about 8% of the remaining distance per frame.
	/// </summary>
	[SerializeField] private float m_lerpSpeed = 5f;
	[SerializeField] private float m_lerpThreshold = 0.01f;
	[SerializeField] private bool m_initOnStart = false;

	[Space(5f)]
	[SerializeField] private bool m_usePagination = false;
	[SerializeField] private List<Animator> m_paginationAnimators = new List<Animator>();

	private bool m_initialized = false;

	private ScrollRect m_scrollRect = null;
	private RectTransform m_scrollContent = null;
	private RectTransform m_activeElement = null;

	private Vector2 m_dragStartPosition;
	private bool m_lerp = false;
	private bool m_queryElement = false;
	private bool m_dragStarted = false;

	private float m_elementSize = 512f;
	private float m_elementSpacing = 64f;
	private Dictionary<RectTransform, Vector2> m_elementPositions = new Dictionary<RectTransform, Vector2>();
	private Dictionary<RectTransform, Animator> m_paginationMapping = new Dictionary<RectTransform, Animator>();

	#endregion

	#region Public Events

	public event System.Action<RectTransform> OnActiveElementChanged;

	#endregion

	#region Public Properties

	public bool IsInitialized { get { return m_initialized; } }

	#endregion

	#region Public Methods

	public ScrollRect GetScrollRect()
	{
		return m_scrollRect;
	}

	/// <summary>
	/// Returns zero when there is no content or the index is outside the child range; otherwise
	/// returns that child's cached snap position.
	/// </summary>
	public Vector2 GetPositionByIndex(int index)
	{
		if (m_scrollContent == null || m_elementPositions == null || index < 0 || index >= m_scrollContent.childCount)
		{
			return Vector2.zero;
		}

		return m_elementPositions[m_scrollContent.GetChild(index) as RectTransform];
	}

	/// <summary>
	/// Runs only once, and needs the content to have at least one child, which becomes the first
	/// active element.
	/// </summary>
	public void Init()
	{
		if (IsInitialized)
		{
			return;
		}

		m_initialized = true;

		m_scrollRect = GetComponent<ScrollRect>();
		m_scrollContent = m_scrollRect.content.GetComponent<RectTransform>();

		UpdateElementCount(m_scrollContent.GetChild(0) as RectTransform);
	}

	public void UpdateElementCount(RectTransform activeElement)
	{
		List<RectTransform> elements = new List<RectTransform>();
		foreach (RectTransform child in m_scrollContent)
		{
			elements.Add(child);
		}

		UpdateElementCount(activeElement, elements, true);
	}

	/// <summary>
	/// Positions must be cached first, because both the pagination mapping and SetActiveElement
	/// look elements up in m_elementPositions.
	/// </summary>
	public void UpdateElementCount(RectTransform activeElement, List<RectTransform> elements, bool doLerp)
	{
		CacheElementPositions(elements);
		PreparePagination();
		SetActiveElement(activeElement);
		CalculateRestrictedContentWidth(elements.Count);

		m_lerp = doLerp;
	}

	private void CalculateRestrictedContentWidth(int elementCount)
	{
		if (m_scrollRect.movementType == ScrollRect.MovementType.Unrestricted)
		{
			return;
		}

		// A ContentSizeFitter would overwrite the width set below, so it is turned off.
		ContentSizeFitter contentSizeFitter = m_scrollContent.GetComponent<ContentSizeFitter>();
		if (contentSizeFitter != null)
		{
			contentSizeFitter.enabled = false;
		}

		float width = m_elementSize * elementCount + m_elementSpacing * elementCount;
		Vector2 contentSize = m_scrollContent.sizeDelta;
		// For 3 elements of width 512 with spacing 64 and three per screen: 1728 plus (1024 + 64)
		// * 1 gives a width of 2816.
		contentSize.x = width + (2 * m_elementSize + m_elementSpacing) * Mathf.FloorToInt(m_elementsPerScreen / 2f);
		m_scrollContent.sizeDelta = contentSize;
	}

	private void CacheElementPositions(List<RectTransform> elements)
	{
		if (elements == null || elements.Count <= 0)
		{
			return;
		}

		TextAnchor textAnchor = TextAnchor.MiddleCenter;
		m_elementSpacing = 0f;

		HorizontalLayoutGroup layoutGroup = m_scrollContent.GetComponent<HorizontalLayoutGroup>();
		if (layoutGroup != null)
		{
			m_elementSpacing = layoutGroup.spacing;
			textAnchor = layoutGroup.childAlignment;
		}

		// Every element is stepped by the first element's preferred width, so all are assumed to
		// be equal width, and the first one needs a LayoutElement.
		m_elementSize = elements[0].GetComponent<LayoutElement>().preferredWidth;

		float width = m_elementSize * elements.Count + m_elementSpacing * elements.Count;
		float posX = 0f;

		// posX is the anchored x that brings the first element into place for the layout's
		// alignment; with centre alignment, 3 elements of 512 and spacing 64 give a width of 1728
		// and a posX of 608.
		switch (textAnchor)
		{
			case TextAnchor.UpperLeft:
			case TextAnchor.MiddleLeft:
			case TextAnchor.LowerLeft:
				posX = 0f;
				break;
			case TextAnchor.UpperRight:
			case TextAnchor.MiddleRight:
			case TextAnchor.LowerRight:
				posX = width - m_elementSize;
				break;
			case TextAnchor.UpperCenter:
			case TextAnchor.MiddleCenter:
			case TextAnchor.LowerCenter:
			default:
				posX = (width / 2f) - (m_elementSize / 2f);
				break;
		}

		m_elementPositions = new Dictionary<RectTransform, Vector2>();
		for (int i = 0; i < elements.Count; ++i)
		{
			RectTransform element = elements[i];
			if (element == null)
			{
				continue;
			}

			// Each later element moves the content left by one size plus spacing, so in that
			// example the targets are 608, 32 and -544; y keeps the content's current value.
			m_elementPositions.Add(element, new Vector3(posX, m_scrollContent.anchoredPosition.y));
			posX -= m_elementSize + m_elementSpacing;
		}
	}

	private void PreparePagination()
	{
		if (!m_usePagination || m_paginationAnimators == null || m_paginationAnimators.Count <= 0)
		{
			return;
		}

		// All indicators are hidden and cleared, then one is shown per element in key order;
		// elements beyond the indicator count get none.
		foreach (Animator animator in m_paginationAnimators)
		{
			animator.gameObject.SetActive(false);
			animator.SetBool("Active", false);
		}

		int count = 0;
		m_paginationMapping.Clear();
		foreach (RectTransform element in m_elementPositions.Keys)
		{
			if (count >= m_paginationAnimators.Count)
			{
				break;
			}

			m_paginationAnimators[count].gameObject.SetActive(true);
			m_paginationMapping.Add(element, m_paginationAnimators[count]);

			++count;
		}
	}

	public void SetActiveElement(RectTransform child)
	{
		if (child == null || !m_elementPositions.ContainsKey(child))
		{
			return;
		}

		// Pagination is updated before m_activeElement is overwritten so the old indicator can
		// still be switched off; the event fires even when the same element is set again.
		UpdatePagination(m_activeElement, child);

		m_activeElement = child;

		if (OnActiveElementChanged != null)
		{
			OnActiveElementChanged(m_activeElement);
		}
	}

	private void SetActiveElement(int index)
	{
		if (index < 0 || index >= m_scrollContent.childCount)
		{
			return;
		}

		RectTransform element = m_scrollContent.GetChild(index) as RectTransform;
		SetActiveElement(element);
	}

	public RectTransform GetActiveElement()
	{
		return m_activeElement;
	}

	public void UpdatePagination(RectTransform oldFocus, RectTransform newFocus)
	{
		if (!m_usePagination)
		{
			return;
		}

		if (oldFocus != null && m_paginationMapping.ContainsKey(oldFocus))
		{
			m_paginationMapping[oldFocus].SetBool("Active", false);
		}

		if (newFocus != null && m_paginationMapping.ContainsKey(newFocus))
		{
			m_paginationMapping[newFocus].SetBool("Active", true);
		}
	}

	private void LerpToActiveElement()
	{
		// Nothing moves while the content is still faster than the threshold, so inertia slows it
		// down first.
		if (m_activeElement == null || m_scrollRect.velocity.magnitude > m_velocityThreshold)
		{
			return;
		}

		// Velocity is cleared so the ScrollRect's own inertia does not fight the lerp.
		m_scrollRect.velocity = Vector2.zero;
		m_scrollContent.anchoredPosition = Vector2.Lerp(m_scrollContent.anchoredPosition, m_elementPositions[m_activeElement], 
			m_lerpSpeed * Time.deltaTime);

		// Lerp never quite arrives, so once within m_lerpThreshold the position is set exactly and
		// lerping stops.
		if (Vector2.Distance(m_scrollContent.anchoredPosition, m_elementPositions[m_activeElement]) <= m_lerpThreshold)
		{
			m_lerp = false;
			m_scrollContent.anchoredPosition = m_elementPositions[m_activeElement];
		}
	}

	/// <summary>
	/// With lerp false the content jumps to the element at once; otherwise Update eases it there.
	/// </summary>
	public void FocusElement(RectTransform element, bool lerp)
	{
		if (!m_elementPositions.ContainsKey(element))
		{
			return;
		}
		
		SetActiveElement(element);
		m_lerp = lerp;
		
		if (!lerp)
		{
			m_scrollContent.anchoredPosition = m_elementPositions[element];
		}
	}

	private RectTransform GetClosestElement(Vector2 position)
	{
		RectTransform closestElement = null;
		float minDistance = float.PositiveInfinity;
		foreach (KeyValuePair<RectTransform, Vector2> element in m_elementPositions)
		{
			float distance = Vector2.Distance(position, element.Value);
			if (distance < minDistance)
			{
				closestElement = element.Key;
				minDistance = distance;
			}
		}

		return closestElement;
	}

	#endregion

	#region MonoBehaviour Methods

	/// <summary>
	/// With initOnStart, Init runs one frame after Start; the first child's indicator is then lit
	/// if the content is known.
	/// </summary>
	private System.Collections.IEnumerator Start()
	{
		if (m_initOnStart)
		{
			yield return null;
			Init();
		}

		if (m_scrollContent != null)
		{
			UpdatePagination(null, m_scrollContent.GetChild(0) as RectTransform);
		}
	}

	private void OnEnable()
	{
		if (m_activeElement != null)
		{
			if (m_scrollContent != null)
			{
				UpdatePagination(null, m_activeElement);
			}
		}
		else if (m_scrollContent != null)
		{
			UpdatePagination(null, m_scrollContent.GetChild(0) as RectTransform);
		}
	}

	private void Update()
	{
		// After a fast fling, the active element is picked only once the ScrollRect has slowed to
		// the threshold.
		if (m_queryElement)
		{
			if (m_scrollRect.velocity.magnitude <= m_velocityThreshold)
			{
				SetActiveElement(GetClosestElement(m_scrollContent.anchoredPosition));
				m_queryElement = false;
				m_lerp = true;
			}
		}

		if (m_lerp)
		{
			LerpToActiveElement();
		}
	}

	private void OnDisable()
	{
		m_queryElement = false;
		m_lerp = false;
	}

	#endregion

	#region Event Callbacks

	public void OnBeginDrag(PointerEventData data)
	{
		m_dragStarted = true;
		m_queryElement = false;
		m_lerp = false;
		m_dragStartPosition = m_scrollContent.anchoredPosition;
	}

	public void OnDrag(PointerEventData data)
	{
		if (!m_dragStarted)
		{
			OnBeginDrag(data);
		}
	}

	public void OnEndDrag(PointerEventData data)
	{
		// A slow release snaps straight to the nearest element. A fast one clears the active
		// element and its indicator without raising the event, and leaves the choice to Update.
		if (m_scrollRect.velocity.magnitude <= m_velocityThreshold)
		{
			SetActiveElement(GetClosestElement(m_scrollContent.anchoredPosition));
			m_queryElement = false;
		}
		else
		{
			if (m_usePagination && m_activeElement != null && m_paginationMapping.ContainsKey(m_activeElement))
			{
				m_paginationMapping[m_activeElement].SetBool("Active", false);
			}

			m_activeElement = null;
			m_queryElement = true;
		}

		m_lerp = !m_queryElement;
	}

	#endregion
}
