/*
 * Rescales a 3D-in-UI layout so it keeps its proportions at the current screen height, relative to
 * the reference height m_defaultScreenHeight. Awake hides the UI elements and computes the factor
 * from the screen height and the CanvasScaler's scale factor. It then resizes mountings, element
 * positions and colliders, 3D bodies and content rects, and shows the elements again. Each pass
 * multiplies the current values, so repeated passes compound: two passes at 0.5 leave 0.25.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class UI3DLayouter : MonoBehaviour
{
    [SerializeField]
    private Ui3DLayoutType m_LayoutType;

    [SerializeField]
    private bool m_refreshScaling;

    private CanvasScaler canvasScaler;

    [SerializeField]
    private float m_defaultScreenHeight = 840;

    [SerializeField]
    private List<RectTransform> m_mountings = new List<RectTransform>();

    [SerializeField]
    private List<RectTransform> m_uiElementsRectTransforms = new List<RectTransform>();

    [SerializeField]
    private List<Transform> m_body3D = new List<Transform>();

    [SerializeField]
    private List<RectTransform> m_contentRectTransforms = new List<RectTransform>();

    private void Awake()
    {
        foreach (var uiElementsRectTransform in m_uiElementsRectTransforms)
        {
            uiElementsRectTransform.gameObject.SetActive(false);
        }

        canvasScaler = GetComponent<CanvasScaler>();

        if (canvasScaler != null)
        {
            // Example: a 1680-pixel screen with reference 840 and scale factor 2 gives 1680 / 840
            // / 2 = 1, which counts as no change.
            RefreshScalings((Screen.height / m_defaultScreenHeight) / canvasScaler.scaleFactor, canvasScaler.scaleFactor > 1);
        }
        else
        {
            RefreshScalings((Screen.height / m_defaultScreenHeight), false);
        }


        foreach (var uiElementsRectTransform in m_uiElementsRectTransforms)
        {
            uiElementsRectTransform.gameObject.SetActive(true);
        }
    }

    [ExecuteInEditMode]
    void Update()
    {
        // Ticking m_refreshScaling in the inspector runs one extra scaling pass and then clears
        // the flag.
        if (m_refreshScaling)
        {
            RefreshScalings((Screen.height / m_defaultScreenHeight) / canvasScaler.scaleFactor, false);
            m_refreshScaling = false;
        }
    }

    void RefreshScalings(float targetScale, bool canvasScaleApplied)
    {
        // Factors within 0.001 of 1 skip the whole pass.
        if (Math.Abs(targetScale - 1) < 0.001f)
        {
            return;
        }
        foreach (var mounting in m_mountings)
        {
            switch (m_LayoutType)
            {
                // Top-aligned layouts scale height by (1 + s) / 2, half of the change. For s =
                // 0.5, width scales by 0.5 and height by 0.75.
                case Ui3DLayoutType.TopAligned:
                    mounting.SetWidth(mounting.GetWidth() * targetScale);
                    mounting.SetHeight(mounting.GetHeight() * (1 - (1 - targetScale) / 2));
                    break;
                case Ui3DLayoutType.Centered:
                    mounting.SetWidth(mounting.GetWidth() * targetScale);
                    mounting.SetHeight(mounting.GetHeight() * targetScale);
                    break;
                default:
                    // Any layout type other than the two handled throws, in this loop and the
                    // next.
                    throw new ArgumentOutOfRangeException();
            }
        }

        foreach (var uiElementsRectTransform in m_uiElementsRectTransforms)
        {
            var boxCollider = uiElementsRectTransform.GetComponent<BoxCollider>();
            switch (m_LayoutType)
            {
                case Ui3DLayoutType.TopAligned:
                    uiElementsRectTransform.anchoredPosition = new Vector2(uiElementsRectTransform.anchoredPosition.x,uiElementsRectTransform.anchoredPosition.y * (1 - (1-targetScale)/2));
                    break;
                case Ui3DLayoutType.Centered:
                    // Assigning a Vector2 here sets the local z position to 0.
                    uiElementsRectTransform.localPosition = new Vector2(uiElementsRectTransform.localPosition.x, uiElementsRectTransform.localPosition.y * targetScale);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if (boxCollider)
            {
                // The collider's size scales on all axes, but its center moves only along y.
                boxCollider.size = boxCollider.size * targetScale;
                boxCollider.center = new Vector3(boxCollider.center.x, boxCollider.center.y * targetScale, boxCollider.center.z);
            }
        }

        foreach (var body3DTransform in m_body3D)
        {
            // Depth is kept; only x and y scale.
            body3DTransform.localScale = new Vector3(body3DTransform.localScale.x * targetScale, body3DTransform.localScale.y * targetScale, body3DTransform.localScale.z);
        }

        foreach (var contentRectTransform in m_contentRectTransforms)
        {
            var contentCopy = contentRectTransform;
            Vector3[] corners = new Vector3[4];
            contentCopy.GetLocalCorners(corners);
            // Content rects scale width, height and local y by the full factor, whatever the
            // layout type.
            contentCopy.SetWidth(contentCopy.GetWidth() * targetScale);
            contentCopy.SetHeight(contentCopy.GetHeight() * targetScale);
            contentCopy.localPosition = new Vector2(contentCopy.localPosition.x, contentCopy.localPosition.y * targetScale);
        }
    }
}
