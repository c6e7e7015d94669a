/*
 * Fills a level label and a prestige label for one flocker and chooses one animator trigger:
 * PrestigeLevel when prestige is above zero, otherwise MaxLevel when the level equals the
 * balancing maximum, otherwise Default.
 */
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;
using UnityEngine;
using UnityEngine.EventSystems;

public class FlockerLevelDisplay : MonoBehaviour
{
    [SerializeField] private Animator m_animator;
    
    [SerializeField] private TextMeshProUGUI m_CurrentLevelLabel;
    [SerializeField] private TextMeshProUGUI m_CurrentPrestigeLevelLabel;

    public void SetData(FlockerSharedGameData flocker)
    {
        // Null clears both labels and fires no trigger, so the animator stays in its last state.
        if(flocker == null)
        {
            m_CurrentLevelLabel.text = string.Empty;
            m_CurrentPrestigeLevelLabel.text = string.Empty;
            return;
        }

        m_CurrentLevelLabel.text = flocker.Level.ToString();
        m_CurrentPrestigeLevelLabel.text = flocker.PrestigeLevel.ToString();

        if (flocker.PrestigeLevel > 0)
        {
            m_animator.SetTrigger("PrestigeLevel");
        }
        else if (flocker.GetFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider) == flocker.Level)
        {
            m_animator.SetTrigger("MaxLevel");
        } else
        {
            m_animator.SetTrigger("Default");
        }
    }

    /// <summary>
    /// Writes the same number into both labels. The prestige trigger fires only when level is 1 and
    /// isPrestige is true; other values fire no trigger.
    /// </summary>
    public void SetDisplayedLevel(int level, bool isPrestige = false)
    {
        m_CurrentLevelLabel.text = level.ToString();
        m_CurrentPrestigeLevelLabel.text = level.ToString();

        if (level == 1 && isPrestige)
        {
            m_animator.SetTrigger("PrestigeLevel");
        }
    }
}
