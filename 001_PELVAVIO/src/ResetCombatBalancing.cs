/*
 * Puts six combat tuning sliders back to fixed values when Reset is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetCombatBalancing : MonoBehaviour
{
    [SerializeField] private UnityEngine.UI.Slider m_sliderFlockerNormal;
    [SerializeField] private UnityEngine.UI.Slider m_sliderFlockerFast;
    [SerializeField] private UnityEngine.UI.Slider m_sliderFlockerSlow;
    [SerializeField] private UnityEngine.UI.Slider m_sliderFlockerDeacceleration;

    [SerializeField] private UnityEngine.UI.Slider m_sliderPigPush;
    [SerializeField] private UnityEngine.UI.Slider m_sliderPigDecceleration;

    /// <summary>
    /// Setting Slider.value clamps to each slider's range and raises its onValueChanged event, so
    /// listeners react as if the user had moved it.
    /// </summary>
    public void Reset()
    {
        m_sliderFlockerNormal.value = 60;
        m_sliderFlockerFast.value = 75;
        m_sliderFlockerSlow.value = 50;
        m_sliderFlockerDeacceleration.value = 75;

        m_sliderPigPush.value = 0.6f;
        m_sliderPigDecceleration.value = 75.0f;
    }
}
