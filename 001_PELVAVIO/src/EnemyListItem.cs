/*
 * Shows one enemy portrait in the collection. SetData picks one of three states from the player's
 * inventory: an unclaimed reward adds a gift box, a collected pig plays the unlocked animation,
 * and any other pig is shown locked. It then loads the portrait sprite. ClickedPig either claims
 * the reward through the registered CollectionUI or opens the PigDetails state with this pig's
 * data.
 */
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;
using UnityEngine.UI;

public class EnemyListItem : MonoBehaviour {
	private Animator m_animator;
	
	#region Editor fields
	[SerializeField] private Image m_portrait;

	#endregion
	private PigBalancingData m_data;
	private GameObject m_giftBox;
	private bool m_isUnlockable = false;
	private bool m_claimLockout = false;

	void Awake() {
		m_animator = GetComponent<Animator>();
	}

	public void SetData(PigBalancingData data) {
		m_data = data;
		m_isUnlockable = false;
		// Unclaimed rewards are checked before collected pigs, so a pig in both lists shows the
		// gift box. This branch sets no animator trigger.
		if (DIContainer.Player.Inventory.Data.UnclaimedPigCollectionRewards.Contains(data.CollectionId)) {
			// The gift box is created once and reused on later calls; the other two branches
			// destroy it. Its callback leads back to ClickedPig.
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
			
		} else if (DIContainer.Player.Inventory.Data.CollectedPigs.Contains(data.CollectionId)) {
			m_animator.SetTrigger("SetUnlocked");
			if (m_giftBox) {
				Destroy(m_giftBox);
			}
		} else {
			m_animator.SetTrigger("SetLocked");
			if (m_giftBox) {
				Destroy(m_giftBox);
			}
		}

		Sprite pigSprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(m_data.CharacterAssetId) as Sprite;
		if (pigSprite == null) {
			DebugLog.Error(GetType(), "Unable to load the pig sprite for: " + m_data.CharacterAssetId);
			// When no sprite is found, the previous portrait stays in place.
			return;
		}

		m_portrait.sprite = pigSprite;
	}

	public void ClickedPig() {
		if (m_isUnlockable) {
			m_animator.SetTrigger("SetUnlocked");
			MonoBehaviourRegistry.Instance.GetMonoBehaviour<CollectionUI>().ClaimPortrait(m_data.NameId, false);
			// Clearing the flag makes a later click open the details instead of claiming again.
			m_isUnlockable = false;
		} else {
			UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
			UIChild uiChild = uiRoot.GetUiChildForState("PigDetails");
			uiRoot.AddUiState("PigDetails", string.Empty, MenuAnimationTransition.None);
			PigDetailsUI pigDetails = MonoBehaviourRegistry.Instance.GetMonoBehaviour<PigDetailsUI>();
			pigDetails.SetCollectionData(m_data);
		}
	}
}
