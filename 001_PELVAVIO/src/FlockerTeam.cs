/*
 * Builds and runs one side of a combat: a row of flocker characters that share a single health
 * pool, with an optional cooperative partner's strongest flocker added last. Setup creates the
 * characters from inventory or balancing data and sums their health into the group maximum. It
 * then lays them out by size spacing and applies passive perks. During play the team moves
 * characters between their attack and exhausted positions as dragging starts and stops, advances
 * turn counters each turn, and picks which of its flockers an enemy attack targets. Aiming is done
 * by reparenting a flocker under an aim container.
 */
using PELVAVIO.Shared.vLatest.Generic;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using System;
using PELVAVIO.Client.GameDatas;
using System.Linq;
using PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems;


public class FlockerTeam : MonoBehaviour {
	#region Serialized fields
	/// <summary>
	/// When true, characters face 180 degrees around the Y axis and start at their exhausted
	/// position instead of their attack position.
	/// </summary>
	public bool m_IsOpponent = false;


	[HideInInspector]
	public FlockerTeamHealthBar m_healthBar;
	[HideInInspector]
	public float m_maxGroupHealth;

	[SerializeField]
	protected Transform m_activePosition;
	[SerializeField]
	protected Transform m_exhaustedPosition;

	[SerializeField]
	protected List<CharacterSizeSpacing> m_sizeSpacings;

    [SerializeField]
    protected GameObject m_aimContainerPrefab;
    #endregion
    #region Fields
    [HideInInspector]
    public List<FlockerCharacterController> m_flockerList = new List<FlockerCharacterController>();
    protected GameObject m_aimContainer;
    protected Transform m_aimContainerFlockerRoot;
    protected Animator m_aimContainerAnimator;
    public event Action<float> HealthChanged;

	private float m_currentHealth;
    private BoxCollider m_teamCollider;

    /// <summary>
    /// Counts how many times GetFlockerTarget has picked each flocker, so targets are spread
    /// evenly; ResetTargetedFlockers must fill it before targeting starts.
    /// </summary>
    private Dictionary<FlockerCharacterController, int> m_targetedFlockers = null;

	/// <summary>
	/// Filled by UpdateTurnCounters with player flockers whose counter reached zero, then read by
	/// ShowSkillEffects half a second later.
	/// </summary>
	private List<FlockerCharacterController> m_showSkillEffectFlockerList = new List<FlockerCharacterController>();
	#endregion

	#region Properties
	public float Health {
		get { return m_currentHealth; }
		set {
			// Clamps to the range 0 to max group health, so overkill damage stops at 0; with max
			// 300, setting -20 stores 0 and listeners receive ratio 0.
			m_currentHealth = Mathf.Clamp(value, 0,m_maxGroupHealth);
			if(m_IsOpponent)
			{
				DebugLog.Error("Health changed to " + m_currentHealth / m_maxGroupHealth);
			}
			// Listeners get a fraction between 0 and 1, not absolute health.
			if (HealthChanged != null) { HealthChanged((m_currentHealth / m_maxGroupHealth)); }
		}
	}

	public FlockerCharacterController CurrentCharacter { get; set; }

	public float ComboDamageBoost { get; set; }

    /// <summary>
    /// Maps a modifier key to a percentage; PowerUpEffectivenessFactor sums all values.
    /// </summary>
    private Dictionary<string, int> m_powerUpEffectivenessModifers = new Dictionary<string, int>();

	public bool DragStarted { get; set; }

	public FlockerSharedGameData CoopFlocker
	{
		get;
		private set;
	}

	public Dictionary<string, int> PowerUpEffectivenessModifiersInPercent
	{
		get { return m_powerUpEffectivenessModifers; }
		set { m_powerUpEffectivenessModifers = value; }
	}

	/// <summary>
	/// Sums every percentage and turns it into a multiplier floored at zero: modifiers 20 and -50
	/// give -30, so the factor is 0.7; a total of -150 gives 0.
	/// </summary>
	public float PowerUpEffectivenessFactor {
		get{
			int val = 0;
			foreach(KeyValuePair<string,int> mod in PowerUpEffectivenessModifiersInPercent) {
				val += mod.Value;
			}
			//+1 to get it as factor
			return Mathf.Max(0f,1 + (val/100f));
		}
	}

	public bool HasCoopFlocker {
		get;
		set;
	}

	#endregion
	#region Public methods
	/// <summary>
	/// Coroutine that rebuilds the team from scratch, destroying any previous characters, and
	/// yields once at the end. Inventory, coop partner and perk container are read here, so
	/// persitentCombatContainer must carry CombatStartSharedDataObject.
	/// </summary>
	public IEnumerator Setup(List<int> uniqueFlockerIds, InventorySharedGameData inventory, bool interactable,
                             FriendSharedGameData coopPartner, List<string> flockerNameIDList, PersistentCombatContainer persitentCombatContainer) 
	{
		m_teamCollider = gameObject.GetComponent<BoxCollider>();
		DragStarted = false;


        // This refers to the caller's list, not a copy, so the Clear below also empties
        // uniqueFlockerIds.
        List<int> usedFlockerIds = uniqueFlockerIds;
        List<FlockerSharedGameData> usedFlockerDataList = new List<FlockerSharedGameData>();

        // Check for startup combat unlock
        PELVAVIO.Shared.vLatest.SharedGameData.InventoryItems.IInventoryItemSharedGameData itemData = null;
        // With the startup-combat unlock item owned, the team comes entirely from balancing values
        // and the passed ids and name ids are ignored.
        if (DIContainerLogic.InventoryService.TryGetItemGameData(DIContainer.Player.Inventory, "item_unlock_startup_combat", out itemData) && itemData.ItemValue > 0)
        {
            List<string> startupCombatFlockerNames = null;
            if(DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetStringList("startup_combat_flockers", out startupCombatFlockerNames))
            {
                foreach(var startupCombatFlockerName in startupCombatFlockerNames)
                {
                    // Each listed name becomes a fresh flocker data object, with its level set
                    // from balancing only if that value exists.
                    PELVAVIO.Client.GameDatas.FlockerGameData flockerGameData = new PELVAVIO.Client.GameDatas.FlockerGameData(startupCombatFlockerName, DIContainerBalancing.FlockerBalancingDataProvider);
                    usedFlockerDataList.Add(flockerGameData);

                    int startupCombatFlockerLevel = 0;
                    if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("startup_combat_flocker_level", out startupCombatFlockerLevel))
                        flockerGameData.Level = startupCombatFlockerLevel;
                }
            }
        }
		else
		{

            // Name ids take precedence over unique ids: each name is matched to the first
            // inventory flocker with that NameId, and names with no match are skipped.
            if (flockerNameIDList != null)
            {
                // Get correct flocker unique id from name id
                usedFlockerIds.Clear();
                IList<IInventoryItemSharedGameData> flockerItemList = inventory.Items[InventoryItemType.Flocker];
                foreach (string _flockerId in flockerNameIDList)
                {
                    foreach (IInventoryItemSharedGameData _item in flockerItemList)
                    {
                        FlockerSharedGameData flockerData = _item as FlockerSharedGameData;
                        if (flockerData != null && flockerData.BalancingData.NameId == _flockerId)
                        {
                            usedFlockerIds.Add((_item as FlockerSharedGameData).Data.UniqueId);
                            break;
                        }
                    }
                }
            }

            // Stops at the first id with no inventory data, so flockers after a missing one are
            // not used.
            for (int i = 0; i < usedFlockerIds.Count; ++i)
            {
                FlockerSharedGameData flockerData = FlockerSharedGameData.GetFlockerByUniqueId(inventory, usedFlockerIds[i]);
                if (flockerData == null)
                {
                    //CombatFacade will handle it when invalid IDs are passed
                    DIContainer.Logger.Error("FlockerTeam:SetupTeam: FlockerData for " + usedFlockerIds[i] + " is null");
                    break;
                }
                else
                {
                    usedFlockerDataList.Add(flockerData);
                }
            }
        }


		int numberOfFlockers = usedFlockerDataList.Count;
		// The coop slot is counted up front so the spacing math and the coop flocker's name use
		// the full team size.
		if(coopPartner != null) { numberOfFlockers++; }

        // Removes characters from any earlier Setup so the list and health total start empty.
        foreach (FlockerCharacterController flocker in m_flockerList)
            Destroy(flocker.gameObject);
        m_flockerList.Clear();
        ComboDamageBoost = 1f;
		m_maxGroupHealth = 0;

		for(int idx = 0; idx < usedFlockerDataList.Count; ++idx)
        {
            FlockerSharedGameData flockerData = usedFlockerDataList[idx];

            if (flockerData == null)
            {
                //CombatFacade will handle it when invalid IDs are passed
                DIContainer.Logger.Error("FlockerTeam:SetupTeam: FlockerData for " + usedFlockerIds[idx] + " is null");
                break;
            }

            FlockerCharacterController flocker = CombatFlockerFactory.CreateFlocker(flockerData.BalancingData.AssetBaseId);
            m_flockerList.Add(flocker);


            flocker.name = "Flocker " + idx;
            flocker.transform.parent = m_exhaustedPosition;
            // Gives a rough centred layout with integer division: with 4 slots, index 0 gets x -4
            // and index 1 gets -2. AdjustFlockerPositionAtStart later overwrites these positions.
            flocker.transform.localPosition = new Vector3((float)(idx * 2 - (numberOfFlockers / 2) * 2), 0, 0);
            flocker.transform.localRotation = m_IsOpponent ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;

            flocker.StartPos = flocker.transform.position;

            // Only the first flocker gets true for this flag.
            flocker.SetData(CombatantFactory.CreateFlockerCombatantData(flockerData), idx == 0);
            flocker.IsInteractable = interactable;

            // Group health is the sum of each character's combatant health.
            m_maxGroupHealth += flocker.FlockerCombatant.Health;
        }

		HasCoopFlocker = false;
        //Setup Coop Flocker
        if (coopPartner != null) {
            // The flag is set as soon as a partner is given, before the partner's strongest
            // flocker is looked up.
            HasCoopFlocker = true;
            FlockerSharedGameData strongestFlocker = GetBestBirdFromPartner(coopPartner);
            if (strongestFlocker != null) {
                FlockerCharacterController flocker = CombatFlockerFactory.CreateFlocker(strongestFlocker.BalancingData.AssetBaseId);
                m_flockerList.Add(flocker);

                flocker.name = "Flocker " + (numberOfFlockers - 1);
                flocker.transform.parent = m_exhaustedPosition;
                flocker.transform.localPosition = new Vector3((float)((numberOfFlockers - 1) * 2 - (usedFlockerIds.Count / 2) * 2), 0, 0);
                flocker.transform.localRotation = m_IsOpponent ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity;

                // Reads back the just-added coop flocker, which sits at index numberOfFlockers - 1
                // when the own flockers were all created.
                flocker.StartPos = m_flockerList[numberOfFlockers - 1].transform.position;

                flocker.SetData(CombatantFactory.CreateFlockerCombatantData(strongestFlocker), false);
                flocker.IsInteractable = interactable;

                m_maxGroupHealth += flocker.FlockerCombatant.Health;

                // save the instance of the strongest bird
                CoopFlocker = strongestFlocker;
            }
        }

        // Only the player side has a current character, starting with the first flocker.
        if (!m_IsOpponent)
            CurrentCharacter = m_flockerList[0];
	
		AdjustFlockerPositionAtStart(m_exhaustedPosition.position);

		// Going through the property fires HealthChanged with a full ratio of 1.
		Health = m_maxGroupHealth;

        // Apply Perks
        foreach (KeyValuePair<PerkApplicationType, List<string>> passiveSkillsForApplicationType in persitentCombatContainer.CombatStartSharedDataObject.AppliedPassivePerks)
        {
            // Each perk group goes only to flockers whose IsPerkApplicationAllowed accepts that
            // application type, coop flocker included.
            foreach (FlockerCharacterController groupFlocker in m_flockerList)
            {
                if (groupFlocker.IsPerkApplicationAllowed(passiveSkillsForApplicationType.Key))
                {
                    groupFlocker.RegisterPassiveSkills(passiveSkillsForApplicationType.Value);
                }
            }
        }




        yield return null;
	}

    /// <summary>
    /// Toggles input colliders, skipping flockers without a capsule collider.
    /// </summary>
    public void EnableflockerInputColliders(bool flag)
    {
        foreach(var _flocker in m_flockerList)
        {
            if(_flocker.m_capsuleCollider != null)
            {
                _flocker.m_capsuleCollider.enabled = flag;
            }
        }
    }

	private FlockerSharedGameData GetBestBirdFromPartner(FriendSharedGameData partner) {
		// Picks the partner's flocker with the highest strength according to the combat
		// progression and global gameplay balancing.
		return FlockerSharedGameData.GetStrongestFlocker(partner.Inventory,
		                                                 DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
		                                                 DIContainerBalancing.GlobalGamePlayValuesProvider);
	}

	public void UpdateHealthBarInstantly() {
		// Snaps the bar to the current ratio without animating.
		m_healthBar.UpdateHealthBarInstantly (m_currentHealth / m_maxGroupHealth);
	}

	/// <summary>
	/// Lays the flockers out side by side around anchorPosition, each taking its size spacing on
	/// both sides, and resizes the team collider to cover the whole row. Example with spacings 1,
	/// 1.5 and 1: colliderWidth is 2+3+2 = 7; positionOffset is 1+3+1 = 5, so the first x is anchor
	/// - 2.5; the next ones follow at 0 and 2.5, centring the row on the anchor.
	/// </summary>
	protected void AdjustFlockerPositionAtStart(Vector3 anchorPosition) {
		Vector3 flockerPosition = anchorPosition;
		float positionOffset = 0;
        float colliderWidth = 0;
		for (int i = 0; i < m_flockerList.Count; i++) {
			float spacing = GetSpacingBySize(m_flockerList[i]);
            colliderWidth += spacing * 2;
			// End flockers add one spacing and inner ones two, because the offset runs from the
			// first centre to the last centre.
			if (i == 0 || i + 1 == m_flockerList.Count) {
				positionOffset += spacing;
			} else {
				positionOffset += spacing * 2;
			}
		}
		flockerPosition.x -= (positionOffset / 2);
        m_teamCollider.size = new Vector3(colliderWidth, m_teamCollider.size.y, m_teamCollider.size.z);

		for (int i = 0; i < m_flockerList.Count; i++) {
			m_flockerList[i].transform.position = flockerPosition;
			m_flockerList[i].StartPos = m_flockerList[i].transform.position;
			// Attack and exhausted positions keep the flocker's own x and take y and z from the
			// matching team anchor, so moving between them is a move forward or back.
			m_flockerList[i].m_attackPosition =
				new Vector3(m_flockerList[i].StartPos.x,
				            m_activePosition.position.y,
				            m_activePosition.position.z);

			m_flockerList[i].m_exhaustedPosition =
				new Vector3(m_flockerList[i].StartPos.x,
				            m_exhaustedPosition.position.y,
				            m_exhaustedPosition.position.z);

			//Increase spacing
			flockerPosition.x += GetSpacingBySize(m_flockerList[i]);
			// The gap to the next flocker is this one's spacing plus the next one's.
			if (m_flockerList.Count - 1 > i) {
				flockerPosition.x += GetSpacingBySize(m_flockerList[i + 1]);
			}

			//Position birds to their exhausted or attack position
			m_flockerList[i].transform.position = m_IsOpponent ? m_flockerList[i].m_exhaustedPosition : m_flockerList[i].m_attackPosition;

			SetToLayer(m_flockerList[i], false);
			m_flockerList[i].SetRivalingBoolTrue("Active");
		}
	}

	/// <summary>
	/// Falls back in steps: null flocker gives 0, an empty or missing table gives the capsule
	/// radius, and a size with no entry gives the first entry's spacing.
	/// </summary>
	private float GetSpacingBySize(FlockerCharacterController flocker) {
		if (flocker == null) {
			return 0;
		}
		if (m_sizeSpacings == null || m_sizeSpacings.Count <= 0) {
			return flocker.GetCapsuleCollider().radius;
		}
		foreach (CharacterSizeSpacing sizeSpacing in m_sizeSpacings) {
			if (sizeSpacing.m_SizeType == flocker.BalancingData.CharacterSize) {
				return sizeSpacing.m_Spacing;
			}
		}
		return m_sizeSpacings[0].m_Spacing;
	}

	private void SetToLayer(FlockerCharacterController flocker, bool active) {
		// Puts the root on the input layer and its first child on the interactables layer; the
		// flocker must have at least one child.
		flocker.gameObject.layer = LayerMask.NameToLayer("UserInput");
        flocker.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("Interactables");
	}

	/// <summary>
	/// A zero vector as impact position means none was given, so a hit at the world origin plays no
	/// hit animation.
	/// </summary>
	public void Hit(float damage, bool lastAttackInTurn, Vector3 impactPosition = new Vector3()) {
		// Damage is rounded before subtracting: 12.6 removes 13.
		Health -= Mathf.Round(damage);
        if (impactPosition != new Vector3())
        {
			GetClosestFlockerToPosition(impactPosition).PlayGetHit();
        }
    }

	/// <summary>
	/// Refills health and pushes the full ratio both to the bar's animated path and straight to its
	/// instant display.
	/// </summary>
	public void ResetHealth() {
		Health = m_maxGroupHealth;
		m_healthBar.HealthChanged(m_currentHealth / m_maxGroupHealth);
		m_healthBar.UpdateHealthBarInstantly(1);
	}

	/// <summary>
	/// The DragStarted guard keeps repeated calls from starting duplicate coroutines. The combo
	/// bonus is shown on the current character, and the others are pulled back with forced jumps.
	/// </summary>
	public void DragStart() {
		if(DragStarted) { return;}
        DragStarted = true;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<ComboMeter>().ActivateComboBonusOnFlocker(true, CurrentCharacter);
		StartCoroutine(MoveFlockersToIdlePosition(true));
	}

	/// <summary>
	/// Ends a drag only once and sends the flockers with a turn left back to their attack
	/// positions.
	/// </summary>
	public void DragStopped() {
		if(!DragStarted) { return;}
        DragStarted = false;
		StartCoroutine(MoveFlockersToAttackPosition());

	}

	/// <summary>
	/// Does nothing while any flocker still has a turn. When none has, it gives every non-stunned
	/// flocker its turn back, so stunned ones sit out the new round.
	/// </summary>
	public void CheckIfAllFlockersExhausted() {
		foreach (FlockerCharacterController flocker in m_flockerList) {
			if (flocker.TurnAvailable) { return; }
		}
		foreach (FlockerCharacterController flocker in m_flockerList) {
			if (!flocker.HasPassiveSkillParameter("Stunned", null)) {
				flocker.TurnAvailable = true;
			}
		}
	}     

    /// <summary>
    /// True when no flocker is both turn-available and not incapacitated; an empty team counts as
    /// incapacitated.
    /// </summary>
    public bool CheckIfAllRemainingFlockersIncapacitated() {
		foreach (FlockerCharacterController flocker in m_flockerList) {
			if (flocker.TurnAvailable && !flocker.IsIncapacitated()) { return false; }
		}
		return true;
	}

	/// <summary>
	/// Waits half a second first because the flocker's traveler position is set after the attack
	/// starts. Without an argument it moves the current character.
	/// </summary>
	public virtual IEnumerator JumpFlockerToExhaustedPositionAfterAttack(FlockerCharacterController flocker = null) {
        //have to wait a bit for the ITraveler-position to be set
        yield return new WaitForSeconds(0.5f);

        if (flocker == null)
        {
            flocker = CurrentCharacter;
        }

        //Do not jump after attack if the current wave is a portal, time gate or eggstreme wave
        CoreGamePlayBase core = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        // In these wave types a flocker that never left its start or attack position stays put
        // instead of jumping back.
        if (core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.PORTAL
            || core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.TIMEGATE
            || core.m_persistentCombatContainer.CombatStartSharedDataObject.Wave.WaveType == WaveType.EGGSTREME)
        {
            if (flocker.transform.position == flocker.StartPos || 
                flocker.transform.position == flocker.m_attackPosition)
            {
                yield break;
            }
        }

        // The capsule collider is off during the jump and on again once it lands.
        flocker.GetCapsuleCollider().enabled = false;
        flocker.GetComponent<Collider>().enabled = true;
        // Turning back to the team's facing runs alongside the jump, which the coroutine waits
        // for.
        StartCoroutine(flocker.RotateToLocalDirection(m_IsOpponent ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity, 0.2f, "default"));
        yield return StartCoroutine(flocker.JumpToPosition(flocker.m_exhaustedPosition, flocker.JumpHandler.GetSettings("JumpBack")));
        flocker.GetCapsuleCollider().enabled = true;
        flocker.GetComponent<Collider>().enabled = true;

        flocker.SetRivalingBoolTrue("Exhausted");
	}


	/// <summary>
	/// Same sequence as the after-attack jump, but with no delay or wave check and with the
	/// forced-exhaustion jump settings.
	/// </summary>
	public virtual IEnumerator JumpFlockerToExhaustedPosition(FlockerCharacterController flocker = null) {

        if (flocker == null)
        {
            flocker = CurrentCharacter;
        }

        flocker.GetCapsuleCollider().enabled = false;
		flocker.GetComponent<Collider>().enabled = true;
        StartCoroutine(flocker.RotateToLocalDirection(m_IsOpponent ? Quaternion.Euler(0f, 180f, 0f) : Quaternion.identity, 0.2f, "default"));
		yield return StartCoroutine(flocker.JumpToPosition(flocker.m_exhaustedPosition, flocker.JumpHandler.GetSettings("ForcedExhaustion")));
		flocker.GetCapsuleCollider().enabled = true;
		flocker.GetComponent<Collider>().enabled = true;

        flocker.SetRivalingBoolTrue("Exhausted");
	}

	/// <summary>
	/// For every flocker that still has a turn, shows its counter unless an item locks counters,
	/// jumps it to the attack position if needed, and shows the skill-ready tutorial when its
	/// counter is at zero or below. Flockers are handled one after another across frames.
	/// </summary>
	public IEnumerator MoveFlockersToAttackPosition() {
        foreach (var flocker in m_flockerList) {
            if (flocker.TurnAvailable)
            {
                if (!FlockerCharacterController.IsTurnCounterLockedByItem())
                {
                    flocker.ShowUpdateTurnCounter();
                }
                SetToLayer(flocker, false);
                if (flocker.transform.position != flocker.m_attackPosition)
                {
                    StartCoroutine(flocker.JumpToPosition(flocker.m_attackPosition, flocker.JumpHandler.GetSettings("StatusChange")));
                    // Waits one frame after starting the jump; Animator.Update(0) then applies the
                    // animator state at once before the Active state is set.
                    yield return null;
                    flocker.GetAssetController().m_Animator.Update(0);
                    flocker.SetRivalingBoolTrue("Active");
                }

                if (flocker.TurnCounter <= 0)
                {
                    // The cached dialog flocker is set only while the tutorial runs, so the guide
                    // can refer to it, and cleared after.
                    DIContainer.Player.CachedDialogFlocker = flocker.FlockerCombatant.DataObject as FlockerSharedGameData;
                    yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("SkillReadyStart" + flocker.BalancingData.BirdType, string.Empty));
                    DIContainer.Player.CachedDialogFlocker = null;
                }
            }
        }        
	}
	#endregion

    /// <summary>
    /// During a drag, every non-current flocker jumps back to its exhausted position and the
    /// current one returns to its start position; the forced flag is passed to each jump.
    /// CurrentCharacter must be set.
    /// </summary>
    public IEnumerator MoveFlockersToIdlePosition(bool forced = false)
    {
        foreach (var flocker in m_flockerList)
        {
            if (flocker.gameObject != CurrentCharacter.gameObject)
            {
                if (flocker.transform.position != flocker.m_exhaustedPosition)
                {
                    StartCoroutine(flocker.JumpToPosition(flocker.m_exhaustedPosition, flocker.JumpHandler.GetSettings("StatusChange"), forced));
                    yield return null;
                    flocker.GetAssetController().m_Animator.Update(0);
                    SetToLayer(flocker, false);
                    flocker.SetRivalingBoolTrue("Exhausted");
                }
            }
            else
            {
                if (flocker.transform.position != flocker.StartPos)
                {
                    // Marks the current character's status change as interruptible when the move
                    // is forced.
                    flocker.InterruptStatusChange = forced;
                    StartCoroutine(flocker.JumpToPosition(flocker.StartPos, flocker.JumpHandler.GetSettings("StatusChange"), forced));
                    yield return null;
                    flocker.GetAssetController().m_Animator.Update(0);
                    SetToLayer(flocker, true);
                    flocker.SetRivalingBoolTrue("Active");
                }
            }

        }
    }

	/// <summary>
	/// Advances every flocker's turn counter at a turn switch; nothing happens while an item locks
	/// the counters. Non-stunned player flockers that reach zero are queued for their attack
	/// effect, shown half a second later.
	/// </summary>
	public IEnumerator UpdateTurnCounters(bool firstTurn = false) {
        if (FlockerCharacterController.IsTurnCounterLockedByItem())
        {
            yield break;
        }
        // On the first turn counters are only shown, with no counting and no movement.
        if (firstTurn) {
			//Its on player side, first turn, dont jump to exhausted position
			foreach(FlockerCharacterController flocker in m_flockerList) {
				flocker.ShowTurnCounter(true, false);
			}
			yield break;
		}

        bool showSkillReady = false;
		m_showSkillEffectFlockerList.Clear();
		foreach (FlockerCharacterController flocker in m_flockerList) {
			// Stunned flockers keep their counters unchanged this turn.
			if (flocker.HasPassiveSkillParameter("Stunned", null)) {
			} else if (flocker.m_ResetTurnCounterNextTurn) {
				flocker.m_ResetTurnCounterNextTurn = false;
				flocker.UpdateTurnCounterOnTurnSwitched(false);
			} else {
				flocker.UpdateTurnCounter();
				
				flocker.UpdateTurnCounterOnTurnSwitched(false);
				if (!m_IsOpponent && flocker.TurnCounter == 0) {
					// The skill-ready banner appears only when at least one such flocker has no
					// active skill effect and still has a turn, yet every zero-counter player
					// flocker gets the attack effect.
					if (flocker.GetSkillActiveEffect() == null && flocker.TurnAvailable) {
                        showSkillReady = true;
					}
					m_showSkillEffectFlockerList.Add(flocker);
				}
			}
		}

        if (showSkillReady)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().ShowSkillReady();
        }

        // Invoke looks up ShowSkillEffects by name, so renaming that method stops the effects.
        Invoke("ShowSkillEffects", 0.5f);
	}

	private void ShowSkillEffects() {
		foreach(FlockerCharacterController flocker in m_showSkillEffectFlockerList) {
			flocker.EnableAttackEffect(true);
		}
	}


    /// <summary>
    /// Rebuilds the pick counts with every current flocker at zero; call it before GetFlockerTarget
    /// and after the team changes.
    /// </summary>
    public void ResetTargetedFlockers()
    {
        if (m_targetedFlockers == null)
        {
            m_targetedFlockers = new Dictionary<FlockerCharacterController, int>();
        }
        m_targetedFlockers.Clear();
        foreach(FlockerCharacterController _flocker in m_flockerList)
        {
            m_targetedFlockers.Add(_flocker, 0);
        }
    }

    /// <summary>
    /// Narrows the team by the rule, or uses the whole team if nothing matches, then picks randomly
    /// among the candidates picked least often so far and adds one to that flocker's count. Example
    /// with counts A 1, B 0, C 0: the lowest is 0, so B or C is chosen at random. Returns null only
    /// for an empty team.
    /// </summary>
    public FlockerCharacterController GetFlockerTarget(TargetSelectionRule selectionRule)
    {
        List<FlockerCharacterController> possibleTargets = GetFlockersBySelectionRule(selectionRule);

        if (possibleTargets.Count <= 0)
        {
            if(m_flockerList.Count <= 0)
            {
                return null;
            }
            possibleTargets = m_flockerList;
        }

		//Avoid Randomness if only one target left
		if (possibleTargets.Count == 1) {
			return possibleTargets[0];
		}


        List<FlockerCharacterController> chosenFlockers = new List<FlockerCharacterController>();
        int chosenCount = int.MaxValue;

        foreach(var flocker in possibleTargets)
        {
            // Flockers missing from the counts are treated as never picked when finding the lowest
            // count.
            int newCount = m_targetedFlockers.ContainsKey(flocker) ? m_targetedFlockers[flocker] : 0;
            if (newCount < chosenCount)
            {
                chosenCount = newCount;
            }
        }

        for(int i = 0; i < possibleTargets.Count; ++i)
        {
            // Only flockers present in the counts can be chosen.
            if (!m_targetedFlockers.ContainsKey(possibleTargets[i]))
                continue;

            if (m_targetedFlockers[possibleTargets[i]] == chosenCount)
            {
                chosenFlockers.Add(possibleTargets[i]);
            }
        }

        int rnd = chosenFlockers.Count > 1 ? UnityEngine.Random.Range(0, chosenFlockers.Count) : 0;
        m_targetedFlockers[chosenFlockers[rnd]]++;


        return chosenFlockers[rnd];
    }

    private List<FlockerCharacterController> GetFlockersBySelectionRule(TargetSelectionRule rule)
    {
        // Works on a copy so removals never change the team list.
        List<FlockerCharacterController> possibleTargets = new List<FlockerCharacterController>(m_flockerList);

        switch (rule)
        {
            case TargetSelectionRule.Any:
                break;
            // Keeps only flockers that still have a turn.
            case TargetSelectionRule.Active:
                for (int i = possibleTargets.Count-1; i >= 0; --i)
                {
					if(possibleTargets[i].TurnAvailable)
						continue;
					possibleTargets.RemoveAt(i);
                }
                break;
            // Two passes: find the highest power value, then drop every flocker below it, so ties
            // survive; powers 5, 8 and 8 keep both 8s.
            case TargetSelectionRule.Strongest:
                float highestPowerFloat = 0, currPower = 0;
                for (int i = possibleTargets.Count - 1; i >= 0; --i)
                {
                    currPower = (possibleTargets[i].Combatant.DataObject as FlockerSharedGameData).GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                                                                                                                        DIContainerBalancing.GlobalGamePlayValuesProvider);
                    if (currPower < highestPowerFloat)
                        continue;
                    highestPowerFloat = currPower;
                }
                for (int i = possibleTargets.Count - 1; i >= 0; --i)
                {
                    currPower = (possibleTargets[i].Combatant.DataObject as FlockerSharedGameData).GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider,
                                                                                                                        DIContainerBalancing.GlobalGamePlayValuesProvider);
                    if (currPower >= highestPowerFloat)
                        continue;
                    possibleTargets.RemoveAt(i);
                }
                break;
            // Takes the strongest ties first and only then drops those without a turn, so it can
            // return an empty list even when weaker active flockers exist.
            case TargetSelectionRule.StrongestActive:
                possibleTargets = GetFlockersBySelectionRule(TargetSelectionRule.Strongest);

                //remove all exhausted flockers from the list
                for (int i = possibleTargets.Count - 1; i >= 0; --i)
                {
                    if (possibleTargets[i].TurnAvailable)
                        continue;
                    possibleTargets.RemoveAt(i);
                }
                break;
        }

        return possibleTargets;
    }

    public bool Contains(BaseCharacterController character)
    {
        // Only flocker characters can belong to the team.
        if (!(character is FlockerCharacterController))
            return false;

        return Contains(character as FlockerCharacterController);
    }

    public bool Contains(FlockerCharacterController flocker)
    {
        if (flocker == null) { return false; }
        // Also returns false for a null flocker or list.
        return m_flockerList != null && m_flockerList.Contains(flocker);
    }

    public List<FlockerCharacterController> GetFlockerList()
    {
        // Returns the live list, so changes by the caller affect the team.
        return m_flockerList;
    }

    public List<FlockerCharacterController> GetOwnFlockerList()
    {
        if (HasCoopFlocker)
        {
            // Drops the final entry, where the coop flocker is appended.
            return m_flockerList.GetRange(0, m_flockerList.Count - 1); //this works because the coop flocker is always the last one in the list
        }
        else
        {
            return m_flockerList;
        }
    }

	/// <summary>
	/// Compares squared distances, which gives the same order as real distances without a square
	/// root; on a tie the earlier flocker wins. Returns null for an empty team.
	/// </summary>
	public BaseCharacterController GetClosestFlockerToPosition(Vector3 position) {
        if(m_flockerList == null || m_flockerList.Count < 1)
        {
            Debug.LogError("FlockerTeam:GetClosestFlockerToPosition: Flocker List is NULL or empty");
            return null;
        }

		float test = float.MaxValue;
		FlockerCharacterController closest = null;

		foreach (FlockerCharacterController _iterator in m_flockerList) {
			float newTest = Vector3.SqrMagnitude(_iterator.transform.position - position);
			if (newTest < test) {
				closest = _iterator;
				test = newTest;
			}
		}
		return closest;
	}

	/// <summary>
	/// Replaces the boost; Setup starts it at 1.
	/// </summary>
	public virtual void SetDamageBoost(float damagePercent) {
		ComboDamageBoost = damagePercent;
	}

	/// <summary>
	/// Adds onto the existing boost rather than replacing it.
	/// </summary>
	public void AddDamageBoost(float damagePercent) {
		ComboDamageBoost += damagePercent;
	}

    public Vector3 GetExhaustedPosition(){
        return m_exhaustedPosition.position;
    }


    /// <summary>
    /// Waits for the motion tween of the first non-current flocker that still has a turn; it
    /// returns at once if there is no such flocker or it has no tween.
    /// </summary>
    public IEnumerator WaitForMotionTweenFinished() {
        FlockerCharacterController flockerToWaitFor = null;
        foreach(var flocker in m_flockerList) {
            //skip the Current Flocker if in it's jump position so the Demon can attack this frame
            if(flocker == CurrentCharacter) { continue; }
            else if (flocker.TurnAvailable) {
                flockerToWaitFor = flocker;
                break;
            }
        }
        
        if(flockerToWaitFor == null) {
            yield break;
        }
        
        var tween = flockerToWaitFor.GetMotionTween();
        if(tween != null) {
            while(tween.IsPlaying) {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Turning aiming on moves the aim container to the flocker and parents the flocker under it.
    /// Turning it off parents the flocker back under the exhausted anchor, puts it at y 0 and keeps
    /// only its yaw. A call that matches the current state does nothing.
    /// </summary>
    public void SetFlockerAiming(FlockerCharacterController flocker, bool enabled)
    {
        if (m_aimContainer.activeSelf == enabled)
        {
            return;
        }
        m_aimContainer.SetActive(enabled);
        if (enabled)
        {
            m_aimContainer.transform.position = flocker.transform.position;

            flocker.transform.SetParent(m_aimContainerFlockerRoot);
        }
        else
        {
            flocker.transform.SetParent(m_exhaustedPosition);
            flocker.transform.position = UnityHelper.WithY(flocker.transform.position, 0);
            flocker.transform.localEulerAngles = new Vector3(0, flocker.transform.localEulerAngles.y, 0);
        }
    }

    /// <summary>
    /// Passes strength to the AimingStrength animator float; ignored without an animator.
    /// </summary>
    public void SetAimStrength(float strength)
    {
        if(m_aimContainerAnimator == null)
        {
            return;
        }
        m_aimContainerAnimator.SetFloat("AimingStrength",strength);
    }

    public void SetAimingDirection(Vector3 targetPosition)
    {
        if(m_aimContainer != null)
        {
            // After LookAt the container is turned 180 degrees so its back faces the target, then
            // pitch and roll are cleared so only yaw remains.
            m_aimContainer.transform.LookAt(targetPosition);
            m_aimContainer.transform.Rotate(0,180,0);
            m_aimContainer.transform.eulerAngles = new Vector3(0, m_aimContainer.transform.eulerAngles.y,0);
        }
    }

    /// <summary>
    /// Falls back to the character's own rotation when no aim container exists.
    /// </summary>
    public Vector3 GetAimRotation(FlockerCharacterController character)
    {
        if (m_aimContainer != null)
        {
            return m_aimContainer.transform.eulerAngles;
        }

        return character.transform.eulerAngles;
    }
    /// <summary>
    /// Falls back to the character's own position when no aim container exists.
    /// </summary>
    public Vector3 GetAimPosition(FlockerCharacterController character)
    {
        if(m_aimContainer != null)
        {
            return m_aimContainer.transform.position;
        }

        return character.transform.position;
    }


    /// <summary>
    /// Turns off exhaustion effects and fires the Cheer trigger on each flocker, skipping null
    /// entries.
    /// </summary>
    public void Cheer()
    {
        foreach(FlockerCharacterController flocker in m_flockerList)
        {
            if (flocker == null)
            {
                continue;
            }

            flocker.EnableExhaustionVFX(false);
            flocker.GetAssetController().SetTrigger("Cheer");
        }
    }
}
