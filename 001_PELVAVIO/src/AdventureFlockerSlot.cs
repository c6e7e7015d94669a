/*
 * Shows one flocker as a selectable entry in an adventure's flocker list, with portrait, level,
 * power and status markers. SetData stores the flocker and calls UpdateData, which loads the
 * portrait, refreshes the shiny markers, marks the slot loaded, resets drag and selection, and
 * sets m_onAdventure by scanning the player's adventures. Clicked forwards to AdventureDetailsUI
 * unless the flocker is in use or on an adventure. SetSelected with a color returns the flocker's
 * power, doubled when its bird type matches the color bonus. Marker objects are instantiated on
 * first need and reused after that.
 */
using System;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AdventureFlockerSlot : SeperatedAxisScrollRectContent
{
	[SerializeField]
	private Animator              m_rootAnimator;
	[SerializeField]
	private Animator              m_loadingSpinnerAnimator;
	[SerializeField]
	private FlockerLevelDisplay   m_levelDisplay;
	[SerializeField]
	private Image                 m_flockerPortrait;
	[SerializeField]
	private Transform             m_markerRoot;
	[SerializeField]
	private Transform             m_shinyRoot;
	[SerializeField]
	private ColorBindingSwitcher  m_colorBindingSwitcher;
	[SerializeField]
	private GameObject            m_shinyGoldMarkerPrefab;
	[SerializeField]
	private GameObject            m_shinyXPMarkerPrefab;
	[SerializeField]
	private GameObject            m_colorBonusXPMarkerPrefab;
	[SerializeField]
	private GameObject            m_adventureMarkerPrefab;

	private GameObject							m_teamMarker;
	/// <summary>
	/// Marker instances stay null until first needed, then are kept for reuse.
	/// </summary>
	private GameObject							m_shinyGoldMarker;
	private GameObject							m_shinyXPMarker;
	private GameObject							m_colorBonusXPMarker;
	private GameObject							m_adventureMarker;

	private FlockerSharedGameData				m_flocker;
	private bool								m_isPlayerFlocker;
	private bool								m_isSelected;
	private bool								m_isInUse;
	private bool 								m_onAdventure;

	[SerializeField]
	private TextMeshProUGUI   m_powerLabel;

	public void SetData(FlockerSharedGameData flocker, FlockerInventoryUI teamui, string colorBonus)
	{
		// Clears IsLoaded until UpdateData succeeds. If the flocker or its balancing data is null,
		// the slot stays in the not-loaded state.
		m_rootAnimator.SetBool("IsLoaded", false);
		m_flocker = flocker;

		m_levelDisplay.SetData(m_flocker);
		UpdateData(true);

		// The power label keeps its previous text when no flocker or balancing data is present.
		if(m_flocker != null && m_flocker.BalancingData != null)
			m_powerLabel.text = GetAdjustedFlockerPower(colorBonus).ToString();
	}

	/// <summary>
	/// Updates data
	/// </summary>
	/// <param name="internalSet">Set when this is called internally by monobehaviour drived call  </param>
	public void UpdateData(bool internalSet)
	{
		if(m_flocker == null)
			return;

		if(m_flocker.BalancingData == null)
			return;
		
		// The sprite is looked up by AssetBaseId. The `as Sprite` cast yields null when the object
		// is not a Sprite.
		m_flockerPortrait.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_flocker.BalancingData.AssetBaseId) as Sprite;
        CheckIsShiny(internalSet);

		m_rootAnimator.SetBool("IsLoaded", true);
        SetDragged(false);
        SetSelected(false);
		// SetAdventureStatus rebuilds the adventure marker. The loop below then sets m_onAdventure
		// to true if any adventure lists this flocker's UniqueId.
		SetAdventureStatus();
		m_onAdventure = false;
		PlayerSharedGameData player = DIContainer.Player;
		foreach (AdventureMissionSharedGameData adventure in player.Adventures)
        {
			if(adventure.Data.Flockers.Contains(m_flocker.Data.UniqueId) == false)
				continue;
			m_onAdventure = true;
        }
	}

	public FlockerSharedGameData GetFlocker() {  return m_flocker; }
    /// <summary>
    /// Both shiny markers are hidden first, then at most one is shown. Gold wins over XP when both
    /// apply. The internalSet argument is not read here.
    /// </summary>
    private void CheckIsShiny(bool internalSet)
    {
        if(m_shinyXPMarker != null) 
			m_shinyXPMarker.SetActive(false);
        if(m_shinyGoldMarker != null)
			m_shinyGoldMarker.SetActive(false);

        if (m_shinyGoldMarkerPrefab != null && m_flocker.IsShiny(ShinyType.Gold))
		{
			if(m_shinyGoldMarker == null)
				m_shinyGoldMarker = GenerateMarker(m_shinyGoldMarkerPrefab, m_shinyRoot);

			m_shinyGoldMarker.SetActive(true);
			m_shinyGoldMarker.GetComponent<Animator>().SetTrigger("Show");
		}
		else if(m_shinyXPMarkerPrefab != null && m_flocker.IsShiny(ShinyType.Xp))
		{
			if(m_shinyXPMarker == null)
				m_shinyXPMarker = GenerateMarker(m_shinyXPMarkerPrefab, m_shinyRoot);
			m_shinyXPMarker.SetActive(true);
			m_shinyXPMarker.GetComponent<Animator>().SetTrigger("Show");
		}
    }

	public void UpdateColorBonus(string color)
	{
		// Precondition: m_flocker and its balancing data are set. On a match, the marker is
		// created once under m_markerRoot and fires Show plus a trigger named after the bird type.
		// On a mismatch, an existing marker gets SetHidden.
		if (m_flocker.BalancingData.BirdType == color)
		{
			if(m_colorBonusXPMarker == null)
			{
				m_colorBonusXPMarker = Instantiate(m_colorBonusXPMarkerPrefab);
				m_colorBonusXPMarker.transform.SetParent(m_markerRoot, false);
			}
			m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger("Show");
			m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger(m_flocker.BalancingData.BirdType);
		}
		else if(m_colorBonusXPMarker != null)
			m_colorBonusXPMarker.GetComponent<Animator>().SetTrigger("SetHidden");
	}

	public override void SetDragged(bool dragged)
	{
		if(m_animator != null)
    	    m_animator.SetBool("IsDragged", dragged);
	}

	/// <summary>
	/// A null root falls back to m_markerRoot. If both are null, the instance stays unparented. The
	/// prefab is expected to carry a RectTransform. SetParent with false keeps its local layout
	/// values.
	/// </summary>
	private GameObject GenerateMarker(GameObject prefab, Transform root)
    {
        Transform parentTransform = root;
        if (parentTransform == null)
            parentTransform = m_markerRoot;

        GameObject retObj = Instantiate(prefab);
        RectTransform rectTransform = retObj.GetComponent<RectTransform>();
        if(parentTransform != null)
            rectTransform.SetParent(parentTransform.GetComponent<RectTransform>(), false);
         return retObj;
    }

	internal void SetSelected(bool flag)
	{
		m_isSelected = flag;
		if(m_animator != null)
		    m_animator.SetBool("Select", flag);
	}

	/// <summary>
	/// This reads the animator's Select parameter rather than m_isSelected. It returns false when
	/// there is no animator.
	/// </summary>
	public bool IsSelected()
	{
		if(m_animator == null)
			return false;
		return m_animator.GetBool("Select");
	}


	/// <summary>
	/// Example: a base power of 150 with a matching bird type gives 300, and any other color keeps
	/// 150.
	/// </summary>
	public float GetAdjustedFlockerPower(string colorBonus)
	{
		float power = m_flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);

		if (colorBonus == m_flocker.BalancingData.BirdType)
		{
			power *= 2;
		}

		return power;
	}

	public void Clicked()
	{
		if(m_isInUse || m_onAdventure)
			return;
        // Requests the opposite of the current selection. The slot is identified by its position
        // among its siblings.
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<AdventureDetailsUI>().FlockerClicked(!m_isSelected, transform.GetSiblingIndex());
	}

	/// <summary>
	/// Returns this slot's power contribution: 0 when deselecting, and 0 with no state change while
	/// in use. When selecting, the power is doubled for a color-bonus match.
	/// </summary>
	public float SetSelected(bool state, string colorBonus)
	{
		if(m_isInUse)
			return 0.0f;

        m_isSelected = state;
        m_animator.SetBool("Select", state);

		if(state == true)
		{
			if (m_flocker.BalancingData.BirdType == colorBonus)
			{
				return m_flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider) * 2.0f;
			}
			else
				return m_flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
		}
		return 0.0f;
	}

	public int GetFlockerUniqueId()
	{
		return m_flocker.Data.UniqueId;
	}
	private void SetAdventureStatus()
	{
		PlayerSharedGameData playerData = DIContainer.Player;
		bool onAdventure = false;
		bool adventureIsDouble = false;
		// The last matching adventure decides whether the marker is flagged rare.
		for(int i = 0; i < playerData.Adventures.Count; ++i)
		{
			if(playerData.Adventures[i].Data.Flockers.Contains(m_flocker.Data.UniqueId) == false)
				continue;
			
			onAdventure = true;
			adventureIsDouble = playerData.Adventures[i].Data.NameId.StartsWith("adventure_double") ? true : false;
		}

		// When the flocker is not on an adventure, the marker is destroyed. It is recreated on the
		// next adventure.
		if(!onAdventure)
		{
			if(m_adventureMarker != null)
			{
				Destroy(m_adventureMarker);
				m_adventureMarker = null;
			}
			return;
		}

		if(m_adventureMarker == null)
		{
			m_adventureMarker = Instantiate(m_adventureMarkerPrefab) as GameObject;
			m_adventureMarker.transform.SetParent(m_markerRoot, false);
		}
		Animator markerAnimator = m_adventureMarker.GetComponent<Animator>();
		if(markerAnimator == null)
			return;
		markerAnimator.SetBool("IsRare", adventureIsDouble);
	}
}
