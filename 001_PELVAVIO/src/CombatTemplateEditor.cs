/*
 * Assembles a combat template in the scene at edit time. Pigs go under one root transform and
 * props and rubble under another, while their link components and rubble objects are tracked in
 * lists. Init guards against re-entry with two flags and calls Load, which only creates an empty
 * CombatTemplateBalancing when none is set. OnBalancingDataInitialized later flips those flags so
 * Initialized reads true. CleanUp destroys tracked objects and every child of both roots, then
 * resets the lists. RefreshPigsAndPropsListsDelayed prunes entries whose objects were destroyed.
 */
using System;
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.Models;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;

/// <summary>
/// Combat template editor.
/// </summary>
[ExecuteInEditMode]
public class CombatTemplateEditor : MonoBehaviour
{
	#region private members

	/// <summary>
	/// Parent for props and rubble. Awake and CleanUp destroy every child under it.
	/// </summary>
	[SerializeField]
	private Transform m_propsRoot;
	/// <summary>
	/// Parent for pigs. Awake and CleanUp destroy every child under it.
	/// </summary>
	[SerializeField]
	private Transform m_pigsRoot;

	/// <summary>
	/// Filled by AddProp. The same link is never added twice.
	/// </summary>
	[HideInInspector]
	public List<BalancingLink> m_PropBalancingLinkList = new List<BalancingLink>();
	[HideInInspector]
	public List<BalancingLink> m_PigBalancingLinkList = new List<BalancingLink>();
	/// <summary>
	/// Filled by AddRubble without duplicates. CleanUp does not clear this list, so destroyed
	/// entries linger until RefreshPigsAndPropsListsDelayed prunes them.
	/// </summary>
	[HideInInspector]
	public List<GameObject> m_RubbleList = new List<GameObject>();

	public List<RequirementWrapper> m_RequirementList = new List<RequirementWrapper>();
	public List<GameObject> m_possiblePigs;
	public List<GameObject> m_possibleProps;
	public List<GameObject> m_possibleRubble;
	public int m_CurrentFlockerLevel = 1;
	public int m_CurrentStoryProgress = 1;
	public List<string> m_entryFilters;
	public List<string> m_exitFilters;
	public List<string> m_battlegroundFilters;
	public List<StringListWrapper> m_entryFiltersWrapper = new List<StringListWrapper>();
	public List<StringListWrapper> m_exitFiltersWrapper = new List<StringListWrapper>();
	public List<StringListWrapper> m_battlegroundFiltersWrapper = new List<StringListWrapper>();
	[HideInInspector]
	public string m_startDialogId;
	[HideInInspector]
	public string m_endDialogId;
	[HideInInspector]
	public string m_lastHitDialogId;

	#endregion
	#region public members

	/// <summary>
	/// Builds a new list on every read, with pigs first and then props. With 2 pigs and 3 props,
	/// indices 0-1 are pigs and 2-4 are props. Editing the returned list does not change the stored
	/// lists.
	/// </summary>
	[HideInInspector]
	public List<BalancingLink> m_BalancingLinkList
	{
		get
		{
			List<BalancingLink> balancingLinkList = new List<BalancingLink>(m_PigBalancingLinkList);
			balancingLinkList.AddRange(m_PropBalancingLinkList);
			return balancingLinkList;
		}
	}

	public CombatTemplateBalancing m_currentCombatTemplateBalancing;

	public List<CombatTemplateBalancing> m_CombatTemplateBalancingBackup;
	public string m_CurrentBattlegroundAssetId;
	public int m_CurrentDifficulty;
	public List<string> m_CurrentSelectedFlockers;

	[ContextMenu("Clear Editor Prefs")]
	public void ClearEditorPrefs()
	{
	}

	public string CurrentTemplateNameId
	{
		// Returns an empty string, never null, when no template is set.
		get { return m_currentCombatTemplateBalancing != null ? m_currentCombatTemplateBalancing.NameId : string.Empty; }
	}

	#endregion
	#region private members

	#endregion
	#region public members

	/// <summary>
	/// Reads true only once initialization finished, meaning isInitialized is set and
	/// isInitializing is cleared.
	/// </summary>
	public bool Initialized
	{
		get { return isInitialized && !isInitializing; }
		set
		{
			isInitialized = value;
			isInitialized = value;
		}
	}

	public bool IsLoadingTemplate { get; set; }
	#endregion
	#region private members

	/// <summary>
	/// Counts new links from both AddPig and AddProp. CleanUp resets it to zero.
	/// </summary>
	private int pigsCount;
	private bool isInitialized;
	private bool isInitializing;
	#endregion

	#region public Members

	public void Awake()
	{
		// Walks backwards because DestroyImmediate removes the child at once, and forward indices
		// would skip the next sibling.
		for (int i = m_pigsRoot.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(m_pigsRoot.GetChild(i).gameObject);
		}

		for (int i = m_propsRoot.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(m_propsRoot.GetChild(i).gameObject);
		}

		LoadPlayModeSettings();

		SelectGameObject();
	}

	private void SelectGameObject()
	{
	}

	private void LoadPlayModeSettings()
	{
	}

	public void Init()
	{
		// Later calls return while either flag is set, so Load runs only on the first call.
		if (this.isInitializing || this.isInitialized)
		{
			return;
		}

		this.isInitializing = true;

		Load();
	}

	public void Load()
	{
		// An existing template is kept as is. The default one has empty lists, an empty NameId and
		// weight 1.
		if (m_currentCombatTemplateBalancing == null)
		{
			m_currentCombatTemplateBalancing = new CombatTemplateBalancing()
			{
				CombatParticipants = new List<CombatParticipantBalancingEntry>(),
				NameId = string.Empty,
				EntryFilters = new List<string>(),
				RequirementWrappers = new List<RequirementWrapper>(),
				Weight = 1.0f,
			};
		}
	}

	private void SerializeAndReset(List<CombatTemplateBalancing> combatTemplateBalancings)
	{
	}

	private byte[] LoadFromScriptableObject()
	{
		byte[] bytes = null;

		return bytes;
	}

	private CombatTemplateSaveData GetScriptableObject(string assetPath)
	{
		CombatTemplateSaveData colaData = null;

		return colaData;
	}

	/// <summary>
	/// Completes the sequence started by Init and makes Initialized report true.
	/// </summary>
	private void OnBalancingDataInitialized()
	{
		this.isInitialized = true;
		this.isInitializing = false;
	}

	public void AddPig(GameObject pig)
	{
		if (pig == null)
		{
			return;
		}

		// The object is reparented even when it has no link component or is already listed.
		pig.transform.parent = m_pigsRoot;

		PigBalancingLink pigBalancingLink = pig.GetComponent<PigBalancingLink>();

		// Unity's bool conversion is false for a missing or destroyed component. Contains blocks
		// duplicates, so pigsCount only rises for newly listed links.
		if (pigBalancingLink && !m_PigBalancingLinkList.Contains(pigBalancingLink))
		{
			m_PigBalancingLinkList.Add(pigBalancingLink);
			pigsCount++;
		}
	}

	public void AddProp(GameObject prop)
	{
		if (prop == null)
		{
			return;
		}

		// Reparented under the props root whether or not a link component is found.
		prop.transform.parent = m_propsRoot;

		PropBalancingLink propBalancingLink = prop.GetComponent<PropBalancingLink>();

		// Same duplicate and missing-component rules as AddPig. A new prop link also increments
		// pigsCount.
		if (propBalancingLink && !m_PropBalancingLinkList.Contains(propBalancingLink))
		{
			m_PropBalancingLinkList.Add(propBalancingLink);
			pigsCount++;
		}
	}

	public void AddRubble(GameObject rubble)
	{
		if (rubble == null)
		{
			return;
		}

		// Parenting comes before the duplicate check, so a listed rubble object is still moved
		// under the props root. The props-root sweep in CleanUp then destroys it.
		rubble.transform.parent = m_propsRoot;

		if (m_RubbleList.Contains(rubble))
		{
			return;
		}

		m_RubbleList.Add(rubble);
	}

	public void CleanUp()
	{
		foreach (BalancingLink link in m_PigBalancingLinkList)
		{
			// Unity's == treats destroyed objects as null, so already-deleted links are skipped
			// instead of throwing.
			if (link == null)
			{
				continue;
			}

			DestroyImmediate(link.gameObject);
		}

		foreach (BalancingLink link in m_PropBalancingLinkList)
		{
			if (link == null)
			{
				continue;
			}

			DestroyImmediate(link.gameObject);
		}

		// This second sweep removes children that were never listed, such as objects parented
		// without a link component, and rubble.
		for (int i = m_pigsRoot.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(m_pigsRoot.GetChild(i).gameObject);
		}

		for (int i = m_propsRoot.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(m_propsRoot.GetChild(i).gameObject);
		}

		pigsCount = 0;
		m_PigBalancingLinkList.Clear();
		m_PropBalancingLinkList.Clear();
		m_RequirementList.Clear();

		// Filter lists are only created when missing, never cleared, so existing filters survive
		// CleanUp.
		if (m_entryFilters == null)
		{
			m_entryFilters = new List<string>();
		}

		if (m_exitFilters == null)
		{
			m_exitFilters = new List<string>();
		}

		if (m_battlegroundFilters == null)
		{
			m_battlegroundFilters = new List<string>();
		}
	}


	// target of refresh button
	public void RefreshPigsAndPropsLists()
	{
	}

	#endregion
	#region private Methods

	private void RefreshPigsAndPropsListsDelayed()
	{
		// Iterates backwards so RemoveAt does not shift entries still to be visited. Destroyed
		// links compare equal to null and are dropped.
		for (int i = m_PigBalancingLinkList.Count - 1; i >= 0; i--)
		{
			BalancingLink pig = m_PigBalancingLinkList[i];

			if (pig == null)
			{
				m_PigBalancingLinkList.RemoveAt(i);
			}
		}

		for (int i = m_PropBalancingLinkList.Count - 1; i >= 0; i--)
		{
			BalancingLink prop = m_PropBalancingLinkList[i];

			if (prop == null)
			{
				m_PropBalancingLinkList.RemoveAt(i);
			}
		}

		for (int i = m_RubbleList.Count - 1; i >= 0; i--)
		{
			if (m_RubbleList[i] == null)
			{
				m_RubbleList.RemoveAt(i);
			}
		}
	}

	#endregion
}
