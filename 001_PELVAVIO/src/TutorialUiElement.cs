using Chimera.UI;
using UnityEngine;
using Bellanor.UI;

/// <summary>
/// Tutorial element that registers itself so other code can reach it, and stays visible whatever
/// its parent UIChild is doing.
/// </summary>
public class TutorialUiElement : BaseUIElement
{
    public RectTransform m_FromHandHelper;
    public RectTransform m_ToHandHelper;

    public Canvas Canvas
    {
        get
        {
            // Just making the inherited member public so we can reference it
            return m_Canvas;
        }
    }

    public override bool AlwaysShow
    {
        get
        {
            // Forcing this true makes the element always show,
            // even if its parent Uichild isn't showing.
            return true;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        // Registry must already exist here; unlike OnDestroy there is no null check.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<TutorialUiElement>(this);
    }

    public void OnDestroy()
    {
        // The registry may already be gone during scene teardown.
        if (MonoBehaviourRegistry.Instance != null)
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<TutorialUiElement>();
    }
}
