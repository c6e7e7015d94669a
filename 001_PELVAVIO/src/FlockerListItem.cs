/*
 * Shows one flocker portrait in collection lists and set cards. SetData resolves balancing data
 * and picks the same unclaimed, collected or locked state as the enemy tile. It also sets the
 * "Unlocked" and "Setpiece" animator bools, a team marker, rarity stars and a colour binding for
 * the evolution state. OpenFlockerDetails either claims the reward, updating visuals at once
 * before the server call, or opens the FlockerDetails state.
 */
using System.Collections.Generic;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using UnityEngine;
using UnityEngine.UI;

public class FlockerListItem : MonoBehaviour {
	private Animator m_animator;
	[SerializeField] private Transform m_starRoot;
	[SerializeField] private Image m_portrait;
	[SerializeField] private ColorBindingSwitcher m_colorBindingSwitcher;

	[SerializeField] private GameObject m_teamMarkerPrefab;
    private GameObject m_teamMarker;
	
	private GameObject m_giftBox;
	private FlockerBalancingData m_data;

	private bool m_claimLockout = false;
	private bool m_isUnlockable = false;
	private bool m_isInTeam;

	void Awake() {
		m_animator = GetComponent<Animator>();
	}

	public void SetData(string flockerName) {

		FlockerBalancingData data;
		DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(flockerName, out data);
		// A failed lookup is logged and leaves the tile as it was.
		if (data == null) {
			Debug.LogError("could not get balancing data for flocker with id : " + flockerName);
			return;
		}
		SetData(data);
	}

	/// <summary>
	/// Expects flockerName to contain an underscore. Cutting at the last one reduces, for example,
	/// "Red_e1" to "Red", and the substring match then finds any evolution of it in the inventory.
	/// Locked flockers skip the search and hide the marker.
	/// </summary>
	void UpdateTeamStatus(string flockerName, bool isUnlocked) {
		if (isUnlocked) {
			int i = flockerName.LastIndexOf('_');
			flockerName = flockerName.Substring(0, i);

			foreach (FlockerSharedDataObject flocker in DIContainer.Player.Inventory.Data.Flockers) {
				if (flocker == null) {
					continue;
				}
				if (flocker.NameId.Contains(flockerName)) {
					m_isInTeam = true;
					// The marker is created from the prefab only once, then reused and toggled
					// active.
					if (m_teamMarker == null) {
						if (m_teamMarkerPrefab != null) {
							m_teamMarker = Instantiate(m_teamMarkerPrefab);
							m_teamMarker.transform.SetParent(transform, false);
						}
						else {
							Debug.LogError("m_teamMarkerPrefab is null could not instantioate");
						}
					}

					if (m_teamMarker != null) {
						m_teamMarker.SetActive(true);
					}
					return;
				}
			}
		}

		// Reached when the flocker is locked or no inventory flocker matches.
		m_isInTeam = false;
		if (m_teamMarker != null) {
			m_teamMarker.SetActive(false);
		}
	}

	public bool IsInTeam() {
		return m_isInTeam;
	}

	public void SetData(FlockerBalancingData data) {

		m_data = data;
		m_isUnlockable = false;
		bool isUnlocked = false;

		if (DIContainer.Player.Inventory.Data.UnclaimedFlockerCollectionRewards.Contains(data.CollectionId)) {
			if (m_giftBox == null) {
				GameObject prefab = DIContainer.GetAssetProvider("AssetProviderMap").GetObject("GiftBox") as GameObject;
				GameObject currentLootContainer = Instantiate(prefab);
				if (currentLootContainer == null) {
					DebugLog.Error("Could not instantiate GiftBox Prefab");
				}
				currentLootContainer.transform.SetParent(transform, false);
				currentLootContainer.GetComponent<GiftBox>().SetCallback(this);

				m_giftBox = currentLootContainer;
			}
			m_isUnlockable = true;
			// An unclaimed flocker counts as not unlocked, so the set and team markers stay off
			// until it is claimed.
			isUnlocked = false;

		} else if (DIContainer.Player.Inventory.Data.CollectedFlockers.Contains(data.CollectionId)) {
			m_animator.SetBool("Unlocked", true);
			m_animator.SetTrigger("SetUnlocked");
			if (m_giftBox) {
				Destroy(m_giftBox);
			}

			isUnlocked = true;
		} else {
			m_animator.SetBool("Unlocked", false);
			m_animator.SetTrigger("SetLocked");
			if (m_giftBox) {
				Destroy(m_giftBox);
			}
			if(m_teamMarker != null) {
				m_teamMarker.SetActive(false);
			}
			isUnlocked = false;
		}

		UpdateSetStatus(data, isUnlocked);
		UpdateTeamStatus(data.NameId, isUnlocked);
		
		Sprite flockerSprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_data.AssetBaseId) as Sprite;
		if (flockerSprite == null) {
			DebugLog.Error(GetType(), "Unable to load the flocker sprite for: " + m_data.AssetBaseId);
			return;
		}

		m_portrait.sprite = flockerSprite;

		// Child i is shown when i < RarityStars; for example, 3 stars with 5 children shows
		// children 0, 1 and 2.
		for(int i = 0; i < m_starRoot.childCount; i++) {
			if (i <= m_data.RarityStars - 1) {
				m_starRoot.GetChild(i).gameObject.SetActive(true);
			} else {
				m_starRoot.GetChild(i).gameObject.SetActive(false);
			}
		}
		if (m_colorBindingSwitcher != null) {
			m_colorBindingSwitcher.SwitchBinding(data.EvolutionState);
		}
	}
	
	/// <summary>
	/// Scans every flocker set and checks whether any member name is a substring of NameId, so a
	/// set entry "Red" matches "Red_e1". The marker needs both set membership and the unlocked
	/// state.
	/// </summary>
	private void UpdateSetStatus( FlockerBalancingData data, bool isUnlocked) {
		bool isPartOfSet = false;
		List<FlockerSetBalancingData> flockerSetList = DIContainerBalancing.FlockerSetBalancingDataProvider.GetBalancingDataList();
		foreach (var flockerSet in flockerSetList) {
			foreach (var flocker in flockerSet.Flockers) {
				if (data.NameId.Contains(flocker)) {
					isPartOfSet = true;
					break;
				}
				if (isPartOfSet) {
					break;
				}
			}
		}
		m_animator.SetBool("Setpiece", (isUnlocked && isPartOfSet));
	}

	public void OpenFlockerDetails() {
		if (m_isUnlockable) {
			// Sets the unlocked visuals, set marker and team marker right away, before the claim
			// coroutine has contacted the server.
			m_animator.SetBool("Unlocked", true);
			m_animator.SetTrigger("SetUnlocked");
			UpdateSetStatus(m_data, true);
			UpdateTeamStatus(m_data.NameId, true);
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionUI>().ClaimPortrait(m_data.NameId, true);
			m_isUnlockable = false;
		} else {
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			UIChild uiChild = uiRoot.GetUiChildForState("FlockerDetails");
			uiRoot.AddUiState("FlockerDetails", string.Empty, MenuAnimationTransition.None);
			FlockerDetailsUI flockerDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<FlockerDetailsUI>();
			flockerDetails.SetData(m_data);
		}
	}
}
