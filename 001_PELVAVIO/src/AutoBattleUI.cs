/*
 * Plays a quick auto battle against a scouted hotspot. It asks the server for the combat result,
 * applies that result to the player, and then shows a short animated exchange of hits whose winner
 * and remaining health match the result, before moving on to the rewards screen or back to the
 * map. Init and InitVisual fill in the fighters' data and labels before the scene is shown, and
 * the add transition then starts two coroutines side by side. StartAutoBattle picks a battleground
 * and sends the request, and the request's callback stores the answer in m_endDataObject, which
 * PrepareVisualFight polls every frame. PrepareVisualFight turns the team powers and balancing
 * values into the health each side keeps, GenerateHitSequence splits the lost health into hits,
 * and VisualizeFight plays them one after another on the two pairs of health bars.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.Logic;

using TMPro;

public class AutoBattleUI: Chimera.UI.BaseUIScene
{
    /// <summary>
    /// Layer, state and trigger names looked up in the scene's animator and the fighters'
    /// animators; each string must match a name in those controllers.
    /// </summary>
    private const string m_resultString = "Result";
    private const string m_victoryString = "Victory";
    private const string m_defeatString = "Defeat";

    private const string m_visibilityString = "Visibility";
    private const string m_hideString = "Hide";
    private const string m_hiddenString = "Hidden";

    /// <summary>
    /// Clip names chosen by GetHitClip. An attacker receives the trigger "Hit_" plus the clip name,
    /// while Hit and GetHit name the animator layers, and the defender's state, that VisualizeHit
    /// waits on.
    /// </summary>
    private const string m_weakString = "Weak";
    private const string m_mediumString = "Medium";
    private const string m_strongString = "Strong";
    private const string m_hitString = "Hit";
    private const string m_getHitString = "GetHit";

    #region Flockers
    [Header("Flockers")]
    [SerializeField]
    private Image m_flockerIcon = null;
    [SerializeField]
    private TextMeshProUGUI m_flockerPower = null;
    [SerializeField]
    private Image m_flockerHealthFill = null;
    /// <summary>
    /// Trailing bar drawn with the fill. VisualizeHit snaps the fill to its new value and then lets
    /// this bar follow over a short duration, so the lost part stays visible for a moment. The pig
    /// pair works the same way.
    /// </summary>
    [SerializeField]
    private Image m_flockerHealthChange = null;
    [SerializeField]
    private Animator m_flockerAnimator = null;
    #endregion
    #region Pigs
    [Header("Pigs")]
    [SerializeField]
    private Image m_pigIcon = null;
    [SerializeField]
    private TextMeshProUGUI m_pigPower = null;
    [SerializeField]
    private Image m_pigHealthFill = null;
    [SerializeField]
    private Image m_pigHealthChange = null;
    [SerializeField]
    private Animator m_pigAnimator = null;
    #endregion
    #region Instance Variables
    private ScoutTargetHotspotMarker m_hotspotMarker = null;
    private ScoutTargetHotspotSharedGameData m_hotspot = null;
    private FriendSharedGameData m_coopPartner = null;

    /// <summary>
    /// 1 is normal difficulty and the only one where the pig team power cap can apply; GetPigPower
    /// reads 2 as hard and 3 as insane.
    /// </summary>
    private int m_selectedDifficulty = 1;

    /// <summary>
    /// Combat result shared by the two battle coroutines. It is null while the request is pending
    /// and is set by the request callback, or by StartAutoBattle itself when no battleground fits.
    /// </summary>
    private CombatEndSharedDataObject m_endDataObject = null;
    #endregion


    #region Unity Callbacks
    protected override void Awake()
    {
        base.Awake();

        // Registers the scene so other code can find it through GetMonoBehaviour, the same way
        // this class finds CombatWonMainUI and CoreMapState.
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour<AutoBattleUI>(this);
        }
    }
    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<AutoBattleUI>();
        }
    }
    #endregion

    #region Transitions
    /// <summary>
    /// Replaces the base add transition: instead of waiting half a second of real time before
    /// reporting, it starts the battle as soon as the fighters are shown.
    /// </summary>
    public override void StartAddUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
    {
        StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
    }

    private IEnumerator AddUiStateCoroutine(Chimera.UI.MenuAnimationTransition menuTransition)
    {
        //Set to default substate
        m_uiChild.SetSubstate("Default");

        // Without an animator controller the show animation is skipped and the battle starts at
        // once.
        if (anim.runtimeAnimatorController != null)
        {
            //Wait one frame, so everything can be 
            //updated correctly (mainly for moving windows)
            yield return null;

            //Perform Add Transition
            anim.SetTrigger("Show");

            if (m_impacter != null)
                m_impacter.enabled = true;

            // The loop runs while both fighter animators are outside Visible on their Visibility
            // layer, so it ends as soon as either side is visible.
            while (!m_flockerAnimator.GetCurrentAnimatorStateInfo(m_flockerAnimator.GetLayerIndex(m_visibilityString)).IsName("Visible") && !m_pigAnimator.GetCurrentAnimatorStateInfo(m_pigAnimator.GetLayerIndex(m_visibilityString)).IsName("Visible"))
            {
                yield return null;
            }
        }

        m_uiChild.OnAddFinished();

        // StartAutoBattle must start first. StartCoroutine runs it up to its first yield, which
        // clears m_endDataObject in AutoBattleServerRequest or stores an error result, so
        // PrepareVisualFight does not read the result left from an earlier battle.
        StartCoroutine(StartAutoBattle());
        StartCoroutine(PrepareVisualFight());
    }
    #endregion

    #region Init
    /// <summary>
    /// Initializes the Screen to specific instance. Must be called before the scene is set active
    /// </summary>
    /// <param name="hotspot">Hotspot wto be scouted</param>
    /// <param name="marker">Hotspot marker. Used to visually remove the target</param>
    /// <param name="difficulty">Difficulty level</param>
    public void Init(ScoutTargetHotspotSharedGameData hotspot, ScoutTargetHotspotMarker marker, int difficulty, FriendSharedGameData coopPartner = null)
    {
        m_hotspot = hotspot;
        m_hotspotMarker = marker;
        m_selectedDifficulty = difficulty;
        m_coopPartner = coopPartner;
    }

    /// <summary>
    /// Sets both icons and power labels and fills all four bars. The flocker label must hold a
    /// whole number, because GetPigPower parses it back with int.Parse when the cap applies.
    /// </summary>
    public void InitVisual(Sprite flockerIcon, Sprite pigIcon, string flockerPower, string pigPower)
    {
        m_flockerIcon.sprite = flockerIcon;
        m_flockerPower.text = flockerPower;
        m_flockerHealthFill.fillAmount = 1;
        m_flockerHealthChange.fillAmount = 1;

        m_pigIcon.sprite = pigIcon;
        m_pigPower.text = pigPower;
        m_pigHealthFill.fillAmount = 1;
        m_pigHealthChange.fillAmount = 1;
    }
    #endregion

    #region Server Request
    public IEnumerator StartAutoBattle()
    {
        var missionBalancingId = string.Empty;
        if (string.IsNullOrEmpty(m_hotspot.Data.NameId))
        {
            missionBalancingId = ("mission_debug_level_01");
            DIContainer.Logger.Error("Hotspot does not define a combat balancing, using fallback mission_debug_level_01!");
        }
        else
        {
            missionBalancingId = (m_hotspot.Data.NameId);
        }
        int hotspotId = m_hotspot.Data.UniqueId;
        System.Collections.Generic.List<int> flockers = DIContainer.Player.SelectedFlockerList;
        string combatMapName = string.Empty;

        var possibleBackgrounds = new List<CombatBackgroundBalancingData>();

        // Backgrounds listed directly by id in the filter list are always candidates, and no
        // requirements are checked for them. A hotspot without a filter list has none.
        foreach (var backgroundId in m_hotspot.BalancingData.CombatBackgroundFilterList ?? new List<string>())
        {
            if(DIContainerBalancing.CombatBackgroundBalancingDataProvider.TryGetBalancingData(backgroundId, out CombatBackgroundBalancingData combatBackgroundBalancing))
            {
                possibleBackgrounds.Add(combatBackgroundBalancing);
            }
        }

        // Adds each background whose Filter value is in the hotspot's filter list and whose show
        // requirements the player meets. A background listed both by id and through its filter is
        // added twice, which makes it twice as likely to be drawn.
        foreach (var backgroundBalancingData in DIContainerBalancing.CombatBackgroundBalancingDataProvider.GetBalancingDataList())
        {

            // A null filter list stops the scan.
            if (m_hotspot.BalancingData.CombatBackgroundFilterList == null)
            {
                break;
            }
            else
            {
                if (!m_hotspot.BalancingData.CombatBackgroundFilterList.Contains(backgroundBalancingData.Filter) ||
                    !DIContainerLogic.RequirementService.CheckGenericRequirements(DIContainer.Player, (backgroundBalancingData.ShowRequirements)))
                {
                    continue;
                }
                else
                {
                    possibleBackgrounds.Add(backgroundBalancingData);
                }
            }
        }

        // Without a candidate there is no battleground to fight on: the screen closes, and the
        // error result ends PrepareVisualFight's wait, as a refused request does.
        if (possibleBackgrounds.Count == 0)
        {
            m_endDataObject = new CombatEndSharedDataObject { Error = CombatEndError.InvalidTemplate };
            m_uiChild.RemoveCurrentUiState();
            yield break;
        }

        // Random.Range with int arguments excludes the upper bound, so any index is valid.
        combatMapName = possibleBackgrounds[UnityEngine.Random.Range(0, possibleBackgrounds.Count)].AssetId;

        yield return StartCoroutine(AutoBattleServerRequest(missionBalancingId, hotspotId, m_selectedDifficulty, flockers, combatMapName));
    }

    private System.Collections.IEnumerator AutoBattleServerRequest(string missionBalancingId, int hotspotID, int difficultyLevel, System.Collections.Generic.List<int> uniqueFlockerIdList, string combatMapName)
    {
        // If the rewards screen is already registered, the player's level from before
        // ApplyChangesOnPlayer runs is stored in its m_oldLevel.
        var combatWon = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>();

        if (combatWon != null)
        {
            combatWon.m_oldLevel = DIContainer.Player.GetLevel(DIContainerLogic.InventoryService);
        }

        // Cleared before sending, so the loop below and PrepareVisualFight wait for this request's
        // answer.
        m_endDataObject = null;

        // A solo battle passes null as the partner's social id. Only the callback sets the result
        // after this point, so if it is never called, both coroutines keep waiting.
        DIContainerWeb.LogicLayer.ExecuteAutoBattle(missionBalancingId, hotspotID, difficultyLevel, uniqueFlockerIdList, m_coopPartner?.Data.SocialId, combatMapName,
        (PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndSharedDataObject combatEndSharedDataObject) =>
        {
            m_endDataObject = combatEndSharedDataObject;
        });

        //wait for the request to finish
        while (m_endDataObject == null)
        {
            yield return null;
        }

        // On a server error the screen closes right away; PrepareVisualFight then plays no fight.
        if(!DIContainerWeb.GetAndHandleServerErrors(m_endDataObject.ServerError))
        {
            m_uiChild.RemoveCurrentUiState();
            yield break;
        }

        // Runs on a combat-level error too, because only a server error returns earlier.
        m_endDataObject.ApplyChangesOnPlayer(
            DIContainer.Player,
            DIContainerLogic.InventoryService,
            DIContainer.TimingService,
            DIContainerBalancing.QuestBalancingDataProvider,
            DIContainerBalancing.TaskBalancingDataProvider,
            null);


        if (m_endDataObject.HotspotIdToRemove == m_hotspot.Data.UniqueId)
        {
            m_hotspotMarker.Remove();
        }

        // A combat-level error closes the screen; PrepareVisualFight then plays no fight.
        if (m_endDataObject.Error != CombatEndError.None)
        {
            DIContainer.Logger.Log("AutoBattle result: " + (m_endDataObject.Victory ? m_victoryString : m_defeatString) + " (Error: " + m_endDataObject.Error + ": " + m_endDataObject.ErrorText + ")");
            m_uiChild.RemoveCurrentUiState();
        }

        // Reached in every case except a server error, including after a combat error has already
        // closed the screen.
        yield return StartCoroutine(DIContainer.TutorialMgr.ShowTutorialGuideIfNecessary("StartQuickCombat", string.Empty));
    }
    #endregion

    #region Visualize
    private IEnumerator PrepareVisualFight()
    {
        // Both powers are computed before the result arrives; they depend only on the selected
        // flockers, the partner, the difficulty and the flocker label.
        float flockerPower = GetFlockerPower();
        float pigPower = GetPigPower();
        // Gap between the teams as a percentage of the pig power, always non-negative: flocker 800
        // against pig 1000 gives |floor(100 - 80)| = 20, and 1200 against 1000 gives |floor(-20)|
        // = 20.
        float pigAdvantage = Mathf.Abs(Mathf.Floor(100f - flockerPower / pigPower * 100f));

        // Fractions of a full bar (0 to 1) that each side keeps at the end; the loser is set to 0
        // below.
        float maximumFlockerHealth = 1f;
        float maximumPigHealth = 0f;
        float flockerRemainingPercentage = 0f;

        while (m_endDataObject == null)
        {
            yield return null;
        }

        // A failed or refused request closes the screen in AutoBattleServerRequest, so there is no
        // fight to show.
        if (m_endDataObject.ServerError != PELVAVIO.Shared.vLatest.SharedDataObjects.SharedDataBaseObject.NetworkError.Success ||
            m_endDataObject.Error != CombatEndError.None)
        {
            yield break;
        }

        if (!m_endDataObject.Victory)
        {
            maximumFlockerHealth = 0;

            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("instabattle_lose_pig_remaining_health", out flockerRemainingPercentage);

            // On a defeat the pigs keep a share that grows with the gap: a gap of 20 and a
            // balancing value of 2 give 20 * 0.02 = 0.4 of the bar.
            maximumPigHealth = pigAdvantage * (flockerRemainingPercentage / 100);
        }
        else
        {
            maximumPigHealth = 0;

            // On a win the flockers keep a base share, plus a gap-based share when the powers
            // differ: base 30, gap 20 and a value of 1 give 0.3 + 20 * 0.01 = 0.5.
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("instabattle_win_base_flocker_remaining_health", out maximumFlockerHealth);
            // equal power
            if (flockerPower == pigPower)
            {
                maximumFlockerHealth = maximumFlockerHealth / 100f;
            }
            else
            {
                DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat(flockerPower > pigPower ? "instabattle_win_higher_flocker_remaining_health" : "instabattle_win_lower_flocker_remaining_health", out flockerRemainingPercentage);
                maximumFlockerHealth = maximumFlockerHealth / 100f + pigAdvantage * (flockerRemainingPercentage / 100f);
            }
        }

        // Clamping keeps large gaps or balancing values inside the bar range.
        maximumFlockerHealth = Mathf.Clamp(maximumFlockerHealth, 0f, 1f);
        maximumPigHealth = Mathf.Clamp(maximumPigHealth, 0f, 1f);

        yield return StartCoroutine(VisualizeFight(m_endDataObject.Victory, maximumFlockerHealth, maximumPigHealth));

        if (m_endDataObject.Victory)
        {
            SwitchToRewards(m_endDataObject);
        }
        else
        {
            // Defeats are tracked with a start object built from the hotspot and difficulty, with
            // zero health, duration and turns and the auto battle flag set. Any exception from the
            // tracking is caught and logged, so the screen still closes.
            var tempEndDataObject = new CombatStartSharedDataObject()
            {
                MissionBalancingId = m_hotspot.Data.NameId,
                DifficultyLevel = m_selectedDifficulty,
                HealthLeftAfterBattle = 0,
                AutoBattleUsed = true,
                BattleDuration = 0,
                TurnCount = 0,
                WaveCombatMapNameID = string.Empty
            };
            try
            {
                DIContainer.GetAnalyticsHelper().TrackBattleEndAnalytics(DIContainer.Player, tempEndDataObject, "lost", true, m_coopPartner != null ? m_coopPartner : null);
            }
            catch
            {
                Debug.LogError("Exception while trying to log analytics");
            }
            m_uiChild.RemoveCurrentUiState();

            // Runs on the UI root rather than on this scene and waits until the map state is
            // current.
            m_UiRoot.StartCoroutine(SpawnScoutTargets());
        }
    }

    /// <summary>
    /// Adds up the power of each selected flocker, cutting each value to a whole number first, plus
    /// the power of the co-op partner's strongest flocker if there is one.
    /// </summary>
    private float GetFlockerPower()
    {
        int flockerPower = 0;
        for (int i = 0; i < DIContainer.Player.SelectedFlockerList.Count; i++)
        {
            var flocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, DIContainer.Player.SelectedFlockerList[i]);
            flockerPower += (int)flocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
        }

        if (m_coopPartner != null)
        {
            var coopFlocker = FlockerSharedGameData.GetStrongestFlocker(m_coopPartner.Inventory, DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            if (coopFlocker != null)
            {
                flockerPower += (int)coopFlocker.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider);
            }
        }
        return flockerPower;
    }

    private float GetPigPower()
    {
        float pigPower = 0f;
        int pigLevel = DIContainer.Player.GetProgressionLevel(DIContainerLogic.InventoryService);
        // Under the cap, the pig level is the level whose team power matches the flocker label
        // times the cap multiplier: a label of 1000 in a co-op mission with a 10 percent modifier
        // asks for 1100.
        if (IsPigTeamPowerCapped())
        {
            int targetPigTeamPower = int.Parse(m_flockerPower.text);
            pigLevel = BalancingHelper.GetLevelByTeamPower(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", 1, targetPigTeamPower * GetPigPowerCapIncreasePercentage());
        }

        PigProgressionBalancingData pigProgressionBalancingData = BalancingHelper.GetBalancingDataOfTypeAndLevel(DIContainerBalancing.PigProgressionBalancingDataProvider, "playerprogression", pigLevel, DIContainer.Logger);

        // Without balancing data for that level the pig power is 0.
        if (pigProgressionBalancingData == null)
        {
            return pigPower;
        }
        // 3 reads insane power, 2 hard, and any other value normal.
        if (m_selectedDifficulty == 3)
        {
            pigPower = pigProgressionBalancingData.PigTeamPowerInsane;
        }
        else if (m_selectedDifficulty == 2)
        {
            pigPower = pigProgressionBalancingData.PigTeamPowerHard;
        }
        else
        {
            pigPower = pigProgressionBalancingData.PigTeamPowerNormal;
        }
        return pigPower;
    }

    private bool IsPigTeamPowerCapped()
    {
        // The cap applies only on difficulty 1 for the Combat and CoOp mission types.
        return m_selectedDifficulty == 1 && (m_hotspot.BalancingData.MissionType == MissionTemplateType.Combat || m_hotspot.BalancingData.MissionType == MissionTemplateType.CoOp);
    }

    /// <summary>
    /// Returns a multiplier: 1 by default, and for co-op missions 1 plus the modifier, so 25 gives
    /// 1.25. A missing modifier leaves it at 1.
    /// </summary>
    private float GetPigPowerCapIncreasePercentage()
    {
        float capIncreasePercentage = 1;
        if (m_hotspot.BalancingData.MissionType == MissionTemplateType.CoOp)
        {
            int globalModifierPercentage = 0;
            if (DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("teampowercap_coop_increasepercentage", out globalModifierPercentage))
            {
                capIncreasePercentage += (globalModifierPercentage/100f);
            }
        }

        return capIncreasePercentage;
    }

    /// <summary>
    /// A hit with IsPlayer set is a flocker attack and lowers the pig bars; any other hit lowers
    /// the flocker bars.
    /// </summary>
    private IEnumerator VisualizeFight(bool victory, float maximumFlockerHealth, float maximumPigHealth)
    {
        List<HitSequenceElement> hitSequence = new List<HitSequenceElement>();
        GenerateHitSequence(victory, maximumFlockerHealth, maximumPigHealth, out hitSequence);

        yield return null;
        for (int i = 0; i < hitSequence.Count; i++)
        {
            yield return StartCoroutine(VisualizeHit(hitSequence[i], hitSequence[i].IsPlayer ? m_pigHealthFill : m_flockerHealthFill, hitSequence[i].IsPlayer ? m_pigHealthChange : m_flockerHealthChange));
        }

        // After the last hit the result is shown, the loser receives Destroy, and the coroutine
        // waits for the Result layer to reach the matching state, then 1.5 more seconds. This is
        // skipped when there is no scene animator.
        if (anim)
        {
            anim.SetTrigger(victory ? m_victoryString : m_defeatString);
            (victory ? m_pigAnimator : m_flockerAnimator).SetTrigger("Destroy");

            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(m_resultString)).IsName(victory ? m_victoryString : m_defeatString))
                yield return null;

            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// Starts the attacker's clip and waits until the attacker's Hit layer and the defender's
    /// GetHit layer reach those states. It then snaps the main bar, waits for the attacker's clip
    /// to finish or leave, and lets the trailing bar follow over duration seconds.
    /// </summary>
    private IEnumerator VisualizeHit(HitSequenceElement hit, Image defenderFill, Image defenderChange, float duration = 0.2f)
    {
        // Taken from the main bar and floored at 0.
        float newFill = Mathf.Max(0, defenderFill.fillAmount - hit.Damage);
        hit.Attacker.SetTrigger("Hit_" + hit.Clip);

        while (!hit.Attacker.GetCurrentAnimatorStateInfo(hit.Attacker.GetLayerIndex(m_hitString)).IsName(hit.Clip))
            yield return null;

        while (!hit.Defender.GetCurrentAnimatorStateInfo(hit.Defender.GetLayerIndex(m_getHitString)).IsName(m_getHitString))
            yield return null;

        // Not awaited. With a duration of 0 the bar is set on the first frame, because elapsed
        // time divided by 0 is infinite and Lerp clamps it to 1.
        StartCoroutine(SetHealthBar(defenderFill, newFill, 0));

        while (hit.Attacker.GetCurrentAnimatorStateInfo(hit.Attacker.GetLayerIndex(m_hitString)).IsName(hit.Clip) &&
            hit.Attacker.GetCurrentAnimatorStateInfo(hit.Attacker.GetLayerIndex(m_hitString)).normalizedTime < 1)
            yield return null;

        yield return StartCoroutine(SetHealthBar(defenderChange, newFill, duration));
    }

    /// <summary>
    /// Each frame lerps from the bar's current amount with the growing factor elapsed / duration,
    /// so the bar eases out and lands exactly on value once elapsed time reaches duration.
    /// </summary>
    private IEnumerator SetHealthBar(Image bar, float value, float duration)
    {
        var time = 0f;
        while (bar.fillAmount != value)
        {
            time += Time.deltaTime;
            bar.fillAmount = Mathf.Lerp(bar.fillAmount, value, time / duration);
            yield return null;
        }
        bar.fillAmount = value;
    }

    /// <summary>
    /// Builds the flockers' hits on the pigs and the pigs' hits on the flockers, each summing to
    /// the health that side loses, then shuffles them while keeping the winner's blow last.
    /// </summary>
    private void GenerateHitSequence(bool victory, float flockerHealth, float pigHealth, out List<HitSequenceElement> hits)
    {
        hits = new List<HitSequenceElement>();
        HitSequenceElement finalPunch = null;

        List<int> hitSteps = null;
        // Steps are hit sizes as percentages of a full bar. The fallback of 100 makes each side
        // deal its damage in a single cut hit.
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("instabattle_hit_animation_steps", out hitSteps);

        if (hitSteps == null || hitSteps.Count == 0)
        {
            DIContainer.Logger.Error("No hit steps have been defined in balancing, unable to generate hit sequence! Please add at least one value to instabattle_hit_animation_steps in the global balancing.");
            hitSteps = new List<int>();
            hitSteps.Add(100);
        }

        GenerateOneSidedHitSequence(victory, m_flockerAnimator, m_pigAnimator, pigHealth, hitSteps, ref hits);
        GenerateOneSidedHitSequence(!victory, m_pigAnimator, m_flockerAnimator, flockerHealth, hitSteps, ref hits);

        // make the final element of the sequence happen after the whole fight is shuffled
        finalPunch = victory ? hits[0] : hits[hits.Count - 1];
        hits.Remove(finalPunch);
        hits.Shuffle();
        hits.Add(finalPunch);
    }

    /// <summary>
    /// Adds hits from the attacker until they sum to 1 - defenderHealth; a defender at full health
    /// receives none.
    /// </summary>
    private void GenerateOneSidedHitSequence(bool victory, Animator attacker, Animator defender, float defenderHealth, List<int> hitSteps, ref List<HitSequenceElement> hits)
    {
        float betweenHealth = 1 - defenderHealth;
        float additionalHit = 0;
        float damageCounter = 0;

        int stepIndex = 0;

        while (damageCounter < betweenHealth)
        {
            // add a hit
            stepIndex = UnityEngine.Random.Range(0, hitSteps.Count);
            additionalHit = hitSteps[stepIndex] / 100f;

            // check if generated hit doesn't push the knocked down character too high up
            if (damageCounter + additionalHit > betweenHealth)
            {
                // An oversized hit is cut to exactly what is left, and the step closest to that
                // remainder picks the clip. With steps 10, 25, 40 and 0.7 to deal, a 0.4 hit
                // followed by a drawn 0.4 overshoots, so the last hit is 0.3, the nearest step is
                // 25 at index 1, and the clip is Medium.
                additionalHit = betweenHealth - damageCounter;

                // try and find the closest match in the hits that remain. using precision up to integer numbers should suffice
                float curDistance = 0f;
                float targetDistance = float.PositiveInfinity;
                for (int i = 0; i < hitSteps.Count; i++)
                {
                    curDistance = Mathf.Abs(additionalHit - hitSteps[i] / 100f);
                    if (curDistance < targetDistance)
                    {
                        targetDistance = curDistance;
                        stepIndex = i;
                    }
                }

                // Setting the counter to the target and then adding the cut hit leaves it above
                // the target, which ends the loop after this hit.
                damageCounter = betweenHealth;
            }

            hits.Add(new HitSequenceElement(attacker == m_flockerAnimator, attacker, defender, GetHitClip(stepIndex), additionalHit));

            damageCounter += additionalHit;
        }
    }

    /// <summary>
    /// The clip follows the step's position in the list, not its size: index 1 is Medium, 2 is
    /// Strong, and 0 or any later index is Weak.
    /// </summary>
    private string GetHitClip(int hit)
    {
        switch (hit)
        {
            case 1: return m_mediumString;
            case 2: return m_strongString;
            default: return m_weakString;
        }
    }
    #endregion

    #region Scene Switching
    private void SwitchToRewards(CombatEndSharedDataObject endData)
    {
        StartCoroutine(SwitchToRewardsCoroutine(endData));
    }

    /// <summary>
    /// Loads the CombatWon scene if needed, lets one frame pass before fetching its registered UI,
    /// and hands over the result before switching to it.
    /// </summary>
    private IEnumerator SwitchToRewardsCoroutine(CombatEndSharedDataObject endData)
    {
        m_UiRoot.StartCoroutine(SpawnScoutTargets());
        yield return StartCoroutine(m_UiRoot.LoadUISceneOnDemandIfNecessary("CombatWon"));

        yield return null;

        CombatWonMainUI rewards = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatWonMainUI>();
        rewards.SetCombatEndData(endData, true);

        m_UiRoot.SwitchUiState("CombatWon", false, Chimera.UI.MenuAnimationTransition.None);
    }

    /// <summary>
    /// Does nothing when no CoreMapState is registered. Otherwise it waits until the UI root
    /// reports the Map state before asking for scout targets.
    /// </summary>
    private IEnumerator SpawnScoutTargets()
    {
        CoreMapState map = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreMapState>();

        if (map != null)
        {
            yield return new WaitWhile(() => m_UiRoot.CurrentState != "Map");
            map.StartSpawnScoutTargetsOnServerCoroutine();
        }
    }
    #endregion

    #region Removal
    /// <summary>
    /// Overridden so this class's own hide coroutine runs instead of the base one.
    /// </summary>
    public override void StartRemoveUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
    {
        if (m_impacter != null)
            m_impacter.enabled = false;

        StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
    }
    /// <summary>
    /// Waits for the Hide state plus a quarter second, sends SetStart to both fighter animators,
    /// then forces Hidden on the Visibility layer and reports removal only once the animator is in
    /// that state.
    /// </summary>
    private IEnumerator RemoveUiStateCoroutine(Chimera.UI.MenuAnimationTransition menuTransition)
    {
        if (anim.runtimeAnimatorController != null)
        {
            anim.SetTrigger(m_hideString);

            while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(m_visibilityString)).IsName(m_hideString))
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.25f);
        }

        m_flockerAnimator.SetTrigger("SetStart");
        m_pigAnimator.SetTrigger("SetStart");
        anim.Play(m_hiddenString, anim.GetLayerIndex(m_visibilityString));

        while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex(m_visibilityString)).IsName(m_hiddenString))
            yield return null;

        m_uiChild.OnRemoveFinished();
    }
    #endregion
}

/// <summary>
/// One scripted blow: which side attacks, the two animators, the clip name and the damage as a
/// fraction of a full bar.
/// </summary>
public class HitSequenceElement
{
    public HitSequenceElement(bool isPlayer, Animator attacker, Animator defender, string clip, float damage)
    {
        IsPlayer = isPlayer;
        Attacker = attacker;
        Defender = defender;
        Clip = clip;
        Damage = damage;
    }

    public bool IsPlayer { get; private set; }
    public Animator Attacker { get; private set; }
    public Animator Defender { get; private set; }
    public string Clip { get; private set; }
    public float Damage { get; private set; }
}
