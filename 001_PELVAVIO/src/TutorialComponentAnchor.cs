using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Marks an object a tutorial marker can point at, under m_TutorialAnchorId. Enabled anchors are
/// listed for the tutorial manager to find. m_FinishEvent is raised when the player does what the
/// marker asks: a click on the Button of this object, or a call to FinishAnchor.
/// </summary>
public class TutorialComponentAnchor : MonoBehaviour
{
    private static readonly List<TutorialComponentAnchor> s_activeAnchors = new List<TutorialComponentAnchor>();

    public string m_TutorialAnchorId;
    public UnityEvent m_FinishEvent = new UnityEvent();

    [SerializeField] private Vector3 m_offset = Vector3.zero;

    private string m_baseTutorialAnchorId;
    private Button m_button;

    public Vector3 Offset
    {
        get { return m_offset; }
    }

    /// <summary>
    /// The anchor if it is attached to a UI element (a RectTransform), else a world object.
    /// </summary>
    public bool IsUi
    {
        get { return transform is RectTransform; }
    }

    private void Awake()
    {
        m_baseTutorialAnchorId = m_TutorialAnchorId;
        m_button = GetComponent<Button>();
    }

    private void OnEnable()
    {
        if (!s_activeAnchors.Contains(this))
        {
            s_activeAnchors.Add(this);
        }

        if (m_button != null)
        {
            m_button.onClick.AddListener(FinishAnchor);
        }
    }

    private void OnDisable()
    {
        s_activeAnchors.Remove(this);

        if (m_button != null)
        {
            m_button.onClick.RemoveListener(FinishAnchor);
        }
    }

    /// <summary>
    /// For anchors spawned at runtime: the id becomes the prefab's id followed by the suffix, e.g.
    /// "ScoutTargetHotspot" and "Dungeon" give "ScoutTargetHotspotDungeon". Repeated calls replace
    /// the suffix.
    /// </summary>
    public void AdjustDynamicAnchor(string suffix)
    {
        if (m_baseTutorialAnchorId == null)
        {
            m_baseTutorialAnchorId = m_TutorialAnchorId;
        }

        m_TutorialAnchorId = m_baseTutorialAnchorId + suffix;
    }

    public void FinishAnchor()
    {
        if (m_FinishEvent != null)
        {
            m_FinishEvent.Invoke();
        }
    }

    /// <summary>
    /// The first enabled anchor with this id, or null.
    /// </summary>
    public static TutorialComponentAnchor FindAnchor(string tutorialAnchorId)
    {
        foreach (TutorialComponentAnchor anchor in s_activeAnchors)
        {
            if (anchor != null && anchor.m_TutorialAnchorId == tutorialAnchorId)
            {
                return anchor;
            }
        }

        return null;
    }
}
