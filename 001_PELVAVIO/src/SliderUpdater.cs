/*
 * Shows a slider's current, minimum and maximum values in three text fields. Whole-number sliders
 * show no decimals and others show two, for example 0.5 as "0.50". The value first goes to an
 * overridable hook.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderUpdater : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_Current;

    [SerializeField]
    private TextMeshProUGUI m_Start;

    [SerializeField]
    private TextMeshProUGUI m_End;

    [SerializeField]
    private Slider m_Slider;

    /// <summary>
    /// Runs once. Later value changes appear only if something calls UpdateSlider again.
    /// </summary>
    public void Start()
    {
        UpdateSlider();
    }

    public void UpdateSlider()
    {
        NewSliderValue(m_Slider.value);
        if (m_Slider.wholeNumbers)
        {
            m_Current.text = m_Slider.value.ToString("0");
            m_Start.text = m_Slider.minValue.ToString("0");
            m_End.text = m_Slider.maxValue.ToString("0");
        }
        else
        {
            m_Current.text = m_Slider.value.ToString("0.00");
            m_Start.text = m_Slider.minValue.ToString("0.00");
            m_End.text = m_Slider.maxValue.ToString("0.00");
        }
    }

    /// <summary>
    /// Empty here; subclasses override it to react to the value.
    /// </summary>
    public virtual void NewSliderValue(float sliderValue)
    {

    }
}
