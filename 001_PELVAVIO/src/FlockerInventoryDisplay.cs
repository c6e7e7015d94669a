using System;


using TMPro;

using PELVAVIO.Shared.vLatest.SharedGameData;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Roster tile for one flocker: fills level, prestige, stars, portrait and mission timer, and
/// reports the power it adds when picked for an adventure.
/// </summary>
public class FlockerInventoryDisplay : MonoBehaviour
{
    private              FlockerSharedGameData m_flocker;
    [SerializeField]     private Image         m_flockerImage;
    [SerializeField]     private TextMeshProUGUI m_flockerLevel;
    [SerializeField]     private TextMeshProUGUI m_flockerPrestigeLevel;
    [SerializeField]     private GameObject    m_flockerPrestigeLevelObject;
    [SerializeField]     private Transform     m_flockerStarRatingRoot;
    [SerializeField]     private TextMeshProUGUI m_flockerTimerRemaining;
    [SerializeField]     private Animator      m_animator;
    private              bool                  m_isSelected;
    private              bool                  m_isInUse;

    /// <summary>
    /// Resets selection and in-use state on every call, so a reused tile never keeps the previous
    /// flocker's selection.
    /// </summary>
    public void SetData (FlockerSharedGameData flocker, bool onAdventure)
    {
        m_flocker = flocker;
        m_isInUse = false;
        m_isSelected = false;

        m_animator.SetBool ("Selected", false);
        m_animator.SetBool ("OnAdventure", onAdventure);
        if (onAdventure)
        {
            // Every adventure holding this flocker writes the timer label, so if more than one
            // matches, the last one wins.
            foreach (AdventureMissionSharedGameData adventure in DIContainer.Player.Adventures)
            {
                if (!adventure.Data.Flockers.Contains (flocker.Data.UniqueId))
                {
                    continue;
                }

                TimerSharedGameData timer = DIContainer.Player.GetRunningAdventureTimer (adventure, DIContainerLogic.InventoryService);

                if (timer == null)
                {
                    DebugLog.Error (GetType (), "Timer was not found for the adventure this flocker is on");
                    // Returning here skips the portrait, level, prestige and star setup below, so
                    // the tile keeps whatever the previous SetData left.
                    return;
                }


                //get time left in seconds
                double timeLeftInSeconds = timer.TimeLeftTillFinished (DIContainer.Player.Inventory).TotalSeconds;
                // The cast binds before the division, so fractional seconds are dropped first. For
                // example, 7384.9 s becomes 7384, which gives 2 hours.
                int hours = (int) timeLeftInSeconds / 3600;
                // The remainder drops whole hours, so 7384 gives 184 s and then 3 minutes. The
                // label reads "2H 3M" and leftover seconds are never shown.
                int minutes = ((int) timeLeftInSeconds % 3600) / 60; 

                string timeTillFinishedString = hours.ToString () + "H " + minutes.ToString () + "M";

                m_flockerTimerRemaining.text = timeTillFinishedString;
            }
        }

        m_animator.SetBool ("MaxLevel", flocker.IsFlockerMaxLevel (DIContainerBalancing.GlobalGamePlayValuesProvider, null));
        m_flockerImage.sprite = DIContainer.GetAssetProvider ("AssetProviderSprites").GetObject (m_flocker.BalancingData.AssetBaseId) as Sprite;
        m_flockerLevel.text = m_flocker.Data.Level.ToString ();
        // Prestige 0 hides the whole badge instead of showing a zero.
        if (m_flocker.Data.PrestigeLevel == 0)
        {
            m_flockerPrestigeLevelObject.SetActive (false);
        }
        else
        {
            m_flockerPrestigeLevel.text = m_flocker.Data.PrestigeLevel.ToString ();
            m_flockerPrestigeLevelObject.SetActive (true);
        }

        // Child i of the star root is lit when i < RarityStars. With 5 children and 3 stars,
        // children 0 to 2 show and 3 to 4 hide. Extra stars beyond the child count are not shown.
        for (int rarity = 0; rarity < m_flockerStarRatingRoot.childCount; rarity++)
        {
            m_flockerStarRatingRoot.GetChild (rarity).gameObject.SetActive (rarity < m_flocker.BalancingData.RarityStars);
        }
    }

    /// <summary>
    /// A public facing function that enables Flocker to be aware of whether it is included in selected adventure or not.
    /// </summary>
    /// <param name="state"> A boolean that represents whether the flocker is included in selected adventure </param>
    /// <param name="colorBonus"> type type of a flocker (pink, orange, white) that is given a bonus for belonging to the active bonus period </param>
    public float SetSelected (bool state, string colorBonus)
    {
        // A tile in use ignores selection, keeps its current state and adds no power.
        if (m_isInUse)
        {
            return 0.0f;
        }

        m_isSelected = state;
        m_animator.SetBool ("Selected", state);

        // Returns the power this tile adds when selected, doubled if its BirdType equals
        // colorBonus. Deselecting returns 0, not a negative amount.
        if (state)
        {
            if (m_flocker.BalancingData.BirdType == colorBonus)
            {
                return m_flocker.GetFlockerPowerValue (DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) *
                       2.0f;
            }
            else
            {
                return m_flocker.GetFlockerPowerValue (DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// A private function that sets Flocker In Use flag that enables the player to know when a flocker is already part of a active adventure.
    /// </summary>
    /// <param name="state">Boolean that tells animator in what InUse state it is</param>
    private void SetInUse (bool state)
    {
        m_isInUse = state;
        m_animator.SetBool ("InUse", state);
    }

    /// <summary>
    /// Helper function that returns if the current flocker is selected.
    /// </summary>
    /// <returns>true if the flocker is selected</returns>
    public bool IsSelected ()
    {
        return m_isSelected;
    }

    /// <summary>
    /// A public facing function that is called when Flocker display has been pressed. It passes the toggled selection state and this display's
    /// sibling index to FlockerClicked.
    /// </summary>
    public void Clicked ()
    {
        if (m_isInUse)
            return;

        // The new selection state is not stored here. The tile only changes once the details UI
        // calls SetSelected back, and it is found by sibling index, so the tile order must match
        // the details UI's list.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AdventureDetailsUI>().FlockerClicked (!m_isSelected, transform.GetSiblingIndex ());
    }

    /// <summary>
    /// Returns the unique ID of the flocker shown by this display.
    /// </summary>
    /// <returns>This Flocker's unique ID</returns>
    public int GetFlockerUniqueId ()
    {
        return m_flocker.Data.UniqueId;
    }

    /// <summary>
    /// Description:
    /// If this flocker gives an attribute bonus, this method will return the flocker's power times the bonus value
    /// If this flocker doesn't give a bonus, this method will return its normal power
    /// </summary>
    /// <param name="colorBonus">The attribute that gives a bonus on the current adventure</param>
    /// <returns>The power of the current flocker</returns>
    public float GetAdjustedFlockerPower (string colorBonus)
    {
        float adjustedPower;

        //Get the power of the current flocker. If its attribute matches the bonus, multiply by 2
        adjustedPower = m_flocker.GetFlockerPowerValue (DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);

        // Same doubling rule as SetSelected, but this ignores the selected and in-use state.
        if (colorBonus == m_flocker.BalancingData.BirdType)
        {
            adjustedPower = adjustedPower * 2.0f;
        }

        return adjustedPower;
    }
}
