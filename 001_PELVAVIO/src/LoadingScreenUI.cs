/*
 * Shows an error panel with a retry button over the loading screen. ShowErrorOnLoadingScreen turns
 * raycasts on, stores the callback, plays the Show trigger and fills the texts; OnRetryClicked
 * reverses that and runs the callback.
 */
using System;
using Chimera.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Bellanor.UI;

/// <summary>
///     Holds every UI Elements connected to the "Loading Screen" Scene.
/// </summary>
public class LoadingScreenUI : BaseUIElement
{
    private Action m_callback;

    [SerializeField]
    [Header("Error")]
    private TextMeshProUGUI m_errorHeader;

    [SerializeField]
    private Animator m_errorAnimator;

    [SerializeField]
    private TextMeshProUGUI m_errorDesc;

    [SerializeField]
    private TextMeshProUGUI m_errorButtonLabel;
    [SerializeField]
    private GraphicRaycaster m_graphicRaycaster;
    public override bool AlwaysShow => true;

    public void OnRetryClicked()
    {
        m_graphicRaycaster.enabled = false;
        m_errorAnimator.SetTrigger("Hide");
        // The callback is cleared right after it runs, so one shown error runs its callback once.
        m_callback();
        m_callback = null;
    }

    public void ShowErrorOnLoadingScreen(string errorHeader, string errorText, string buttonText, Action callback)
    {
        // Raycasts are on only while the error panel is up, so the retry button can receive
        // clicks.
        m_graphicRaycaster.enabled = true;
        m_callback = callback;
        m_errorAnimator.SetTrigger("Show");
        m_errorHeader.text = errorHeader;
        m_errorButtonLabel.text = buttonText;
        m_errorDesc.text = errorText;
    }
}
