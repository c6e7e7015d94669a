/*
 * Calls UpdateSlider on every SliderUpdater in the serialized list, in list order, each time
 * ApplyValues runs.
 */
using System.Collections.Generic;
using PELVAVIO.Client;
using UnityEngine;

public class ApplyBalancingChanges : MonoBehaviour
{
    [SerializeField]
    private List<SliderUpdater> m_sliderList = new List<SliderUpdater>();
    
    public void ApplyValues()
    {
        foreach (SliderUpdater updater in m_sliderList)
        {
            updater.UpdateSlider();
        }
    }
}
