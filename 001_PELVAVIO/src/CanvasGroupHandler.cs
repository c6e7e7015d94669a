using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;//Important, otherwise override functions will not work

/// <summary>
/// Disables every child MaskableGraphic while the CanvasGroup alpha is zero and re-enables them
/// once alpha rises above zero.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class CanvasGroupHandler : UIBehaviour
{
    CanvasGroup m_canvasGroup;
    /// <summary>
    /// True while this component has the graphics switched off. It keeps each branch from running
    /// again on every group change.
    /// </summary>
    bool m_disabledByAlpha = false;
    MaskableGraphic[] graphics;

    [SerializeField]
    bool m_Interactable = true;
       
    protected override void OnCanvasGroupChanged()
    {
        if (m_canvasGroup == null)
        {
            m_canvasGroup = GetComponent<CanvasGroup>();
        }

        // Only graphics collected at the last disable are turned back on; children added since
        // then are left as they are.
        if (m_disabledByAlpha && m_canvasGroup.alpha > 0)
        {
            m_disabledByAlpha = false;
            if (graphics == null)
            {
                return;
            }
            foreach (var graphic in graphics)
            {
                float alpha = 0;
                if (graphic != null)
                {
                    // Renderer alpha is read before enabled is toggled and written back
                    // afterwards, so each graphic keeps its alpha across the switch.
                    if(graphic.canvasRenderer != null)
                        alpha = graphic.canvasRenderer.GetAlpha();
                    graphic.enabled = true;
                    if(graphic.canvasRenderer != null)
                        graphic.canvasRenderer.SetAlpha(alpha);
                }

                // Interactivity returns to the serialized m_Interactable setting.
                m_canvasGroup.interactable = m_Interactable;
                m_canvasGroup.blocksRaycasts = m_Interactable;
            }
        }

        if (!m_disabledByAlpha && m_canvasGroup.alpha <= 0)
        {
            m_disabledByAlpha = true;
            graphics = GetComponentsInChildren<MaskableGraphic>(); //This should be done anew every time it switches, to make sure objects that spawn in as children later on are included
            foreach (var graphic in graphics)                      //I do not know if it would suffice to simply disable all of these, or if we need to explicitly disable all the canvas renderers
            {
                if (graphic != null)
                {
                    float alpha = 0;
                    if (graphic.canvasRenderer != null)
                        alpha = graphic.canvasRenderer.GetAlpha();
                    graphic.enabled = false;
                    if (graphic.canvasRenderer != null)
                        graphic.canvasRenderer.SetAlpha(alpha);
                }

                m_canvasGroup.interactable = false;
                m_canvasGroup.blocksRaycasts = false;
            }
        }
    }
}
