/*
 * Lays out this panel's RectTransform children one after another in a row or column, with a fixed
 * gap, and can force their size on the other axis. AlignAllChildren adds up the children's sizes
 * along the stack axis and turns that sum into a start offset from the alignment setting and the
 * panel's pivot. It then sets each child's anchored position in child order. With the runtime flag
 * on, it runs again from OnGUI, which Unity can call several times per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStackPanel : MonoBehaviour
{
	public enum UIStackPanelMode
    {
        Horizontal,
        Vertical
    }

    public enum UIStackPanelAlign
    {
        Low,
        Middle,
        High
    }

    [SerializeField]
    private UIStackPanelMode m_stackMode;

    [SerializeField]
    private UIStackPanelAlign m_stackAlign = UIStackPanelAlign.Middle;

    [SerializeField]
    private bool m_forceOtherAxis;

    [SerializeField]
    private float m_forceSize = 64;

    [SerializeField]
    private bool m_updateOnRuntime;

    [SerializeField]
    private float m_Space = 0;

    private void OnGUI()
    {
        if (m_updateOnRuntime)
        {
            AlignAllChildren();
        }
    }

    public void AlignAllChildren()
    {
        // The panel itself must be a RectTransform, because the alignment math casts its transform
        // to one.
        RectTransform[] childs = Children();

        //Calculate Size
        float SizeOfAllBars = 0;
        for (int i = 0; i < childs.Length; i++)
        {
            SizeOfAllBars += GetRTSize(childs[i]);
        }

        //Add The alignment
        SizeOfAllBars *= GetObjectAlignment() * -1;
        //Add the container math
        float containerAlign = GetContainerAlignment();

        float nextRTPos = 0;
        for (int i = 0; i < childs.Length; i++)
        {
            //Set Position
            SetRTPos(childs[i], nextRTPos + containerAlign + SizeOfAllBars);
            //Count up pos
            nextRTPos += GetRTSize(childs[i]) + m_Space;

            if (m_forceOtherAxis)
            {
                ForceOtherSize(childs[i]);
            }
        }
    }

    private float GetObjectAlignment()
    {
        switch (m_stackAlign)
        {
            case UIStackPanelAlign.Low:
                return 1.0f;

            case UIStackPanelAlign.High:
                return 0;

            default:
                return 0.5f;
        }
    }

    /// <summary>
    /// Offsets by the panel pivot's distance from center. For example, width 200 with pivot x 0
    /// gives 200 × −0.5 = −100, and a centered pivot gives 0.
    /// </summary>
    private float GetContainerAlignment()
    {
        switch (m_stackMode)
        {
            case UIStackPanelMode.Vertical:
                return (this.transform as RectTransform).rect.height * ((this.transform as RectTransform).pivot.y - 0.5f);

            case UIStackPanelMode.Horizontal:
            default:
                return (this.transform as RectTransform).rect.width * ((this.transform as RectTransform).pivot.x - 0.5f);
        }
    }

    private float GetRTSize(RectTransform r)
    {
        switch (m_stackMode)
        {
            case UIStackPanelMode.Vertical:
                return r.rect.height;

            case UIStackPanelMode.Horizontal:
            default:
                return r.rect.width;
        }
    }

    private void SetRTPos(RectTransform r, float pos)
    {
        switch (m_stackMode)
        {
            case UIStackPanelMode.Vertical:
                Vector2 vertPos = r.anchoredPosition;
                // Adding size × pivot turns the computed edge position into the child's pivot
                // position, so children with different pivots still line up edge to edge. The
                // cross axis gets the same pivot offset as the panel.
                vertPos.y = pos + r.rect.height * r.pivot.y;
                vertPos.x = 0 + (this.transform as RectTransform).rect.width * ((this.transform as RectTransform).pivot.x - 0.5f);
                r.anchoredPosition = vertPos;
                break;

            case UIStackPanelMode.Horizontal:
            default:
                Vector2 horiPos = r.anchoredPosition;
                horiPos.x = pos + r.rect.width * r.pivot.x;
                horiPos.y = 0 + (this.transform as RectTransform).rect.height * ((this.transform as RectTransform).pivot.y - 0.5f);
                r.anchoredPosition = horiPos;
                break;
        }
    }

    private void ForceOtherSize(RectTransform r)
    {
        switch (m_stackMode)
        {
            case UIStackPanelMode.Vertical:
                // Sets the cross-axis size to m_forceSize and writes the stack-axis size back from
                // the current rect.
                r.sizeDelta = new Vector2(m_forceSize, r.rect.height);
                break;

            case UIStackPanelMode.Horizontal:
            default:
                r.sizeDelta = new Vector2(r.rect.width, m_forceSize);
                break;
        }
    }

    RectTransform[] Children()
    {
        List<RectTransform> returnableArray = new List<RectTransform>();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Children without a RectTransform are skipped, and the rest keep their sibling order.
            if ((this.transform.GetChild(i) as RectTransform) != null)
            {
                returnableArray.Add(this.transform.GetChild(i) as RectTransform);
            }
        }

        return returnableArray.ToArray();
    }
}
