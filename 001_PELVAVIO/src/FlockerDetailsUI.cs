/*
 * Fills a detail panel for one flocker from three kinds of input: an owned flocker, a combat
 * character, or bare balancing data for a preview. The combatant overload of SetData is the main
 * path. It records which flockers are on adventures, sets animator flags, renders the model into a
 * RawImage, and writes stats, skills, bio and rarity stars. m_bird, m_combatant and m_state are
 * shared by every method. SetData resets m_state to Details, so wrappers call SetState afterwards.
 * Selling passes guard checks and confirmation popups, then a server coroutine, and finally
 * OnCloseButtonPressed.
 */
using Chimera.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

/// <Summary>
/// A script for displaying information about a specific TNT flocker. This can be used for displaying information about player flockers or generic information.
/// </Summary>
public class FlockerDetailsUI : BaseUIScene
{
    #region Inspector

    /// <summary>
    /// RawImage that RenderContent draws the flocker model into under the "FlockerDetail" key.
    /// </summary>
    [SerializeField]
    private RawImage m_flockerDisplay;

    /// <Summary>
    /// The objects name.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerName;

    /// <summary>
    /// Receives GetFlockerPowerValue cast to int, so a fractional power value is truncated before
    /// display.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerPower;

    /// <Summary>
    /// The objects health.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerHealth;

    /// <Summary>
    /// The objects attack.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerAttack;

    /// <Summary>
    /// The objects level.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerLevel;

    /// <Summary>
    /// The objects prestige level.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerPrestigeLevel;

    /// <Summary>
    /// The objects max level.
    /// </Summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerMaxLevel;

    /// <summary>
    /// Filled with a localized "Color Bonus" text only when the combatant has the skill_regionbonus
    /// skill.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_colorBonusLabel;

    /// <summary>
    /// Starts as plain damage and is overwritten with damage times GetRegionBonus when a color
    /// bonus is found.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerColorBonusAttackLabel;

    /// <Summary>
    /// The Animator for the flockers level.
    /// </Summary>
    [SerializeField]
    private Animator m_flockerLevelAnimator;

    /// <summary>
    /// Its HasColorBonus bool switches between the plain attack display and the bonus attack
    /// display.
    /// </summary>
    [SerializeField]
    private Animator m_attackAnimator;

    /// <summary>
    /// Its parent is the container for both shiny badges and is shown when either shiny flag is
    /// set.
    /// </summary>
    [SerializeField]
    private GameObject m_shinyGoldObj;

    /// <summary>
    /// Shows 1 plus the ShinyMultiplierGold value, so a balancing value of 0.5 displays as a 1.5
    /// multiplier.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_shinyGoldValue;

    /// <summary>
    /// Active only when the flocker is flagged as shiny for experience.
    /// </summary>
    [SerializeField]
    private GameObject m_shinyExpObj;

    /// <summary>
    /// Shows 1 plus the ShinyMultiplierExp value, formatted like the gold multiplier.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_shinyExpValue;

    /// <summary>
    /// Hidden for crystals and previews, and shown for regular flockers by the combatant overload
    /// of SetData.
    /// </summary>
    [SerializeField]
    private GameObject m_powerDisplayRoot;

    /// <summary>
    /// In preview mode its fillAmount is the health rating category divided by the number of
    /// boundaries minus one.
    /// </summary>
    [SerializeField]
    private Image m_healthPreviewCollection;

    /// <summary>
    /// Same fill scheme as the health preview, using the damage rating boundaries and the base
    /// damage.
    /// </summary>
    [SerializeField]
    private Image m_actionPreviewCollection;

    /// <Summary>
    /// Flocker display skillbox.
    /// </Summary>
    [SerializeField]
    private SkillBlind m_leaderSkill;

    /// <Summary>
    /// Flocker display skillbox.
    /// </Summary>
    [SerializeField]
    private SkillBlind m_setSkill;

    /// <Summary>
    /// Flocker display skillbox.
    /// </Summary>
    [SerializeField]
    private SkillBlind m_combatSkill;

    /// <summary>
    /// flocker sell value
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerSellValue;

    /// <summary>
    /// List of gameobjects for rarity stars
    /// </summary>
    [SerializeField]
    private List<GameObject> m_flockerRarity;

    /// <summary>
    /// Localized colour label built from the bird type in lower case.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerColor;

    /// <summary>
    /// Receives the displayed flocker from SetBio and again whenever OnBioClicked runs.
    /// </summary>
    [SerializeField]
    private EvolutionDisplay m_flockerEvolutionProgress;

    /// <summary>
    /// Localized text looked up from the flocker's LocaBaseId plus "_bio".
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_flockerBio;

    [SerializeField]
    private TextMeshProUGUI m_flockerNewMaxLevel;

    #endregion Inspector

    #region Attributes

    /// <summary>
    /// Context the panel is showing. OnCloseButtonPressed reads it to decide on the app rating
    /// prompt after an evolution.
    /// </summary>
    private FlockerDetailState m_state = FlockerDetailState.Details;

    /// <summary>
    /// Flocker currently displayed. It comes from the combatant's DataObject, from the evolve swap
    /// methods, or from balancing data in preview mode.
    /// </summary>
    private FlockerSharedGameData m_bird;

    /// <summary>
    /// Combatant last given to SetData; UpdateData redraws the panel from it.
    /// </summary>
    private FlockerCombatantData m_combatant;

    /// <summary>
    /// Null unless the panel was opened from combat; it decides the leader skill active and
    /// inactive flags and is passed to each skill box.
    /// </summary>
    private FlockerCharacterController m_birdCharacterController;

    /// <summary>
    /// UniqueIds of all flockers on any adventure, rebuilt on each SetData call; a flocker in this
    /// list is never marked saleable.
    /// </summary>
    private List<int> m_flockersOnAdventures = new List<int>();

    /// <summary>
    /// Pre-evolution flocker kept so SetOldEvolveFlocker can switch the panel back to it.
    /// </summary>
    private FlockerSharedGameData m_oldEvolveFlocker;

    /// <summary>
    /// Post-evolution flocker kept so SetNewEvolveFlocker can switch the panel to it.
    /// </summary>
    private FlockerSharedGameData m_newEvolveFlocker;

    private bool m_isViewingOwnTeam = true;

    /// <summary>
    /// Once set by the preview overload of SetData, UpdateData returns early so the preview is not
    /// redrawn from m_combatant.
    /// </summary>
    private bool m_isCollectionFlocker = false;

    /// <summary>
    /// Optional level display, null-checked. Shown for owned flockers and hidden in preview mode.
    /// </summary>
    [SerializeField]
    private GameObject m_flockerLevelObject;

    /// <summary>
    /// Optional power value object, toggled the same way as the level object.
    /// </summary>
    [SerializeField]
    private GameObject m_flockerPowerObject;

    /// <summary>
    /// Optional power label object, toggled the same way as the level object.
    /// </summary>
    [SerializeField]
    private GameObject m_flockerPowerLabelObject;

    /// <summary>
    /// Balancing data of the flocker shown in preview mode.
    /// </summary>
    private FlockerBalancingData m_flockerBalancingData;

    /// <summary>
    /// Evolution progress text in the form current/maximum, for example "1/3".
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_evolutionProgress;

    /// <summary>
    /// Made interactable only when selling is unlocked; this is checked again each time the panel
    /// is added.
    /// </summary>
    [SerializeField]
    private AnimatedButton m_sellButton;

    /// <summary>
    /// Switches colour bindings according to the evolution state.
    /// </summary>
    [SerializeField]
    private ColorBindingSwitcher m_colorBindingSwitcher;

    /// <summary>
    /// Totem texts are filled only for crystal flockers, each from LocaBaseId plus a suffix.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_totemDescLabel;

    [SerializeField]
    private TextMeshProUGUI m_totemSourceLabel;

    [SerializeField]
    private TextMeshProUGUI m_totenHeaderLabel;

    /// <summary>
    /// Visible only in the Evolution state and shows the health gain prefixed with "+".
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_evolutionDeltaHealth;

    /// <summary>
    /// Visible only in the Evolution state and shows the attack gain prefixed with "+".
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI m_evolutionDeltaAttack;

    /// <summary>
    /// When set, closing the panel goes back to the StartCombat UI state instead of only removing
    /// this state; it is cleared after that path runs.
    /// </summary>
    private bool m_returnToBattlePrep;
    #endregion Attributes

    #region Public Methods

    /// <summary>
    /// Subscribes OnRemoveState to the removal event and registers this instance so other code can
    /// reach it through GetMonoBehaviour.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        m_uiChild.RemoveFinished.AddListener(OnRemoveState);
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    /// <summary>
    /// The registry can already be gone during teardown, so unregistering is guarded by a null
    /// check.
    /// </summary>
    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<FlockerDetailsUI>();
        }
    }

    private void OnRemoveState()
    {
        // we need to update parameters and refresh animations before removing current state...
        anim.SetTrigger("SetFlockerDetails");
        // Update(0) evaluates the animator at once so the trigger takes effect this frame; it is
        // then reset so it does not fire again later.
        anim.Update(0);
        anim.ResetTrigger("SetFlockerDetails");
    }

    /// <Summary>
    /// A quick get for the flocker
    /// object we are working with in the script.
    /// </Summary>
    public FlockerSharedGameData GetFlocker()
    {
        return m_bird;
    }

    /// <Summary>
    /// Instantiates the display objects for the script.
    /// </Summary>
    public void SetRewardData(FlockerSharedGameData gameData)
    {
        // SetData ends in the Details state, so Reward is assigned afterwards to override it, and
        // Saleable is forced off.
        SetData(gameData);
        m_state = FlockerDetailState.Reward;
        anim.SetBool("Saleable", false);
    }

    /// <summary>
    /// Matches the string against the enum names and falls back to Details when nothing matches.
    /// The matching index is cast to the enum, which equals its value when members are numbered 0,
    /// 1, 2 in declaration order.
    /// </summary>
    public void SetState(string state)
    {
        FlockerDetailState newState = FlockerDetailState.Details;
        // this implementation would convert any string into a valid state --> no better solution available here!
        string[] names = Enum.GetNames(typeof(FlockerDetailState));
        for (int i = 0; i < names.Length; i++)
        {
            if (state == names[i])
            {
                newState = (FlockerDetailState)i;
            }
        }
        m_state = newState;
        // Reads m_bird, so SetData must run first. A flocker is saleable only in Details and only
        // when it is not on an adventure.
        anim.SetBool("Saleable", newState == FlockerDetailState.Details && !m_flockersOnAdventures.Contains(m_bird.Data.UniqueId));
        // The evolved flag, the new max level flag and the two delta labels all follow the same
        // Evolution check.
        anim.SetBool("FlockerEvolved", newState == FlockerDetailState.Evolution);
        m_flockerLevelAnimator.SetBool("NewMaxLevel", newState == FlockerDetailState.Evolution);
        m_evolutionDeltaHealth.gameObject.SetActive(newState == FlockerDetailState.Evolution);
        m_evolutionDeltaAttack.gameObject.SetActive(newState == FlockerDetailState.Evolution);
    }

    /// <summary>
    /// The controller is stored by SetData so the leader skill state and the skill boxes can read
    /// it. Combat then replaces the Details state set by SetData.
    /// </summary>
    public void SetCombatData(FlockerCharacterController combatBirdCharacterController)
    {
        SetData(combatBirdCharacterController.FlockerCombatant, combatBirdCharacterController);
        SetState("Combat");
        anim.SetBool("Saleable", false);
        int turnCounter = combatBirdCharacterController.FlockerCombatant.TurnCounter;
    }

    /// <summary>
    /// Displays the new flocker and shows stat gains over the old one. For example, old health 120
    /// and new health 150 give "+30".
    /// </summary>
    public void SetEvolveData(FlockerSharedGameData oldFlocker, FlockerSharedGameData newFlocker)
    {
        m_oldEvolveFlocker = oldFlocker;
        m_newEvolveFlocker = newFlocker;
        SetData(CombatantFactory.CreateFlockerCombatantData(newFlocker));
        int newHealth = m_newEvolveFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        int oldHealth = m_oldEvolveFlocker.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        int newDamage = m_newEvolveFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        int oldDamage = m_oldEvolveFlocker.GetDamage(DIContainerBalancing.CombatValueProgressionBalancingDataProvider);
        m_evolutionDeltaHealth.text = "+" + (newHealth - oldHealth);
        m_evolutionDeltaAttack.text = "+" + (newDamage - oldDamage);
        anim.SetBool("Saleable", false);
        // Called last because SetData leaves the state at Details.
        SetState("Evolution");
    }

    /// <summary>
    /// Swaps m_bird and m_combatant to the pre-evolution flocker without touching the labels;
    /// UpdateData redraws from m_combatant.
    /// </summary>
    public void SetOldEvolveFlocker()
    {
        DebugLog.Error("Setting old flocker");
        m_bird = m_oldEvolveFlocker;
        m_combatant = CombatantFactory.CreateFlockerCombatantData(m_oldEvolveFlocker);
    }

    /// <summary>
    /// Counterpart of SetOldEvolveFlocker; it also changes only the stored data and leaves the
    /// labels as they are.
    /// </summary>
    public void SetNewEvolveFlocker()
    {
        m_bird = m_newEvolveFlocker;
        m_combatant = CombatantFactory.CreateFlockerCombatantData(m_newEvolveFlocker);
    }

    /// <summary>
    /// Saves the state because SetData resets it to Details, then restores it after redrawing.
    /// </summary>
    public void UpdateData()
    {
        if (m_isCollectionFlocker)
            return;
        var currentState = m_state;
        SetData(m_combatant);
        m_state = currentState;
    }
    /// <Summary>
    /// Instantiates the display objects for the script using stock information.
    /// </Summary>
    public void SetData(FlockerSharedGameData gameData)
    {
        var data = CombatantFactory.CreateFlockerCombatantData(gameData);
        SetData(data);
        // SetState recomputes Saleable including the adventure check, which overrides the plain
        // Details-based value set inside SetData.
        SetState("Details");
    }

    /// <Summary>
    /// Instantiates the display objects for the script using stock information.
    /// </Summary>
    public void SetData(FlockerCombatantData data, FlockerCharacterController controller = null)
    {
        // Rebuilt from the player's adventures on every call; when Adventures is null the list
        // stays empty.
        m_flockersOnAdventures.Clear();
        if (DIContainer.Player.Adventures != null)
        {
            for (int i = 0; i < DIContainer.Player.Adventures.Count; i++)
            {
                for (int j = 0; j < DIContainer.Player.Adventures[i].Data.Flockers.Count; j++)
                {
                    m_flockersOnAdventures.Add(DIContainer.Player.Adventures[i].Data.Flockers[j]);
                }
            }
        }
        // Clears flags and visibility left over from a preview or from a previous flocker before
        // the new data is applied.
        anim.SetBool("FlockerPreview", false);
        m_attackAnimator.SetBool("HasColorBonus", false);
        m_powerDisplayRoot.SetActive(false);

        // These optional objects are null-checked and shown again here after preview mode hid
        // them.
        if (m_flockerLevelObject != null)
        {
            m_flockerLevelObject.SetActive(true);
        }
        if (m_flockerPowerObject != null)
        {
            m_flockerPowerObject.SetActive(true);
        }
        if (m_flockerPowerLabelObject != null)
        {
            m_flockerPowerLabelObject.SetActive(true);
        }

        // The caller's state decides Saleable below. m_state is then reset to Details, so callers
        // that need another state must call SetState afterwards.
        FlockerDetailState tempState = m_state;
        m_state = FlockerDetailState.Details;

        m_birdCharacterController = controller;
        m_combatant = data;
        m_bird = m_combatant.DataObject as FlockerSharedGameData;

        // Crystal flockers get the totem layout with three localized texts and no power display;
        // all other flockers get the normal details layout with power.
        if (m_bird.IsCrystal(DIContainerLogic.RequirementService))
        {
            anim.SetTrigger("SetTotemDetails");
            m_totemDescLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_desc");
            m_totemSourceLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_sources");
            m_totenHeaderLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_effect");
            m_powerDisplayRoot.SetActive(false);
        }
        else
        {
            anim.SetTrigger("SetFlockerDetails");
            m_powerDisplayRoot.SetActive(true);
        }

        if (tempState == FlockerDetailState.Details)
        {
            anim.SetBool("Saleable", true);
        }
        else
        {
            anim.SetBool("Saleable", false);
        }

        // With a prestige level above zero, MaxLevel is checked against the prestige cap instead
        // of the level cap.
        m_flockerLevelAnimator.SetBool("PrestigeLevel", m_bird.PrestigeLevel > 0);
        if (m_bird.PrestigeLevel == 0)
            m_flockerLevelAnimator.SetBool("MaxLevel", m_bird.IsFlockerMaxLevel(DIContainerBalancing.GlobalGamePlayValuesProvider));
        else
            m_flockerLevelAnimator.SetBool("MaxLevel", m_bird.IsFlockerMaxPrestigeLevel(DIContainerBalancing.GlobalGamePlayValuesProvider));

        // Removing before adding keeps a single RemoveRenderer subscription across repeated
        // SetData calls. RemoveRenderer stops rendering and unsubscribes itself.
        m_uiChild.RemoveFinished.RemoveListener(RemoveRenderer);
        m_uiChild.RemoveFinished.AddListener(RemoveRenderer);
        // The model asset id is the balancing AssetBaseId with "_UI" appended.
        m_uiChild.m_RenderTextureManager.RenderContent("FlockerDetail", new List<ContentNameAndModelPair> { new ContentNameAndModelPair(data.BalancingData.AssetBaseId + "_UI", m_bird) }, m_flockerDisplay);

        int maxLevel = 0;
        // The key pads the evolution state to two digits; for example, state 1 looks up
        // "max_flocker_level_01".
        DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetInt("max_flocker_level_" + (data.BalancingData.EvolutionState).ToString("00"), out maxLevel);

        m_flockerName.text = DIContainer.GetLocaService().GetItemName(m_bird.BalancingData.LocaBaseId);
        m_flockerPower.text = ((int)(m_bird.GetFlockerPowerValue(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, DIContainerBalancing.GlobalGamePlayValuesProvider))).ToString();
        m_flockerHealth.text = data.Health.ToString();
        m_flockerAttack.text = data.Damage.ToString();
        m_flockerColorBonusAttackLabel.text = data.Damage.ToString();
        m_flockerPrestigeLevel.text = GetPrestigeLevelText(m_bird.PrestigeLevel);
        m_flockerLevel.text = data.Level.ToString();
        m_flockerMaxLevel.text = "/" + maxLevel.ToString();
        // Flockers with more than three stars can evolve to state 2, others to state 1. A 4-star
        // flocker at its level cap and in state 1 sets EvolutionPossible, because 1 is less than
        // 2.
        int maxEvolution = m_bird.BalancingData.RarityStars > 3 ? 2 : 1;
        m_flockerLevelAnimator.SetBool("EvolutionPossible", data.Level == maxLevel && data.BalancingData.EvolutionState < maxEvolution);

        SetShiny();

        bool hasColorBonus = false;

        // Scans the passive skills and stops at the first one named skill_regionbonus.
        foreach (CombatSkillBalancingData attackEffectsBalancing in data.SpecialSkillBalancingDatas)
        {
            DebugLog.Error("checking for passiv skill : " + attackEffectsBalancing.NameId);
            if (attackEffectsBalancing.NameId == "skill_regionbonus")
            {
                DebugLog.Error("Region Color Bonus found");
                hasColorBonus = true;
                break;
            }
        }

        m_attackAnimator.SetBool("HasColorBonus", hasColorBonus);

        if (hasColorBonus)
        {
            m_colorBonusLabel.text = DIContainer.GetLocaService().Tr("flocker_details_color_bonus_" + m_bird.BalancingData.BirdType, "Color Bonus " + m_bird.BalancingData.BirdType);
            m_colorBonusLabel.GetComponent<ColorBinding>().UpdateColor("FlockerColor_" + m_bird.BalancingData.BirdType);
            // For example, a bonus of 1.25 with 80 damage shows "100" in the bonus attack label.
            float totalBonus = GetRegionBonus();
            m_flockerColorBonusAttackLabel.text = (data.Damage * totalBonus).ToString();
        }

        // Prestige flockers hide the "/max" label.
        if (m_bird.PrestigeLevel > 0)
        {
            m_flockerMaxLevel.gameObject.SetActive(false);
        }
        else
        {
            if (m_flockerMaxLevel)
            {
                m_flockerMaxLevel.gameObject.SetActive(true);
            }
        }

        // False keeps damage numbers in the skill boxes for owned flockers; preview mode passes
        // true.
        SetSkills(m_combatant, m_bird, false);
        SetBio(m_bird);
        // Activates the first RarityStars objects. For example, 3 stars with 5 objects turns on
        // indices 0 to 2.
        for (int i = 0; i < m_flockerRarity.Count; i++)
        {
            m_flockerRarity[i].SetActive((i < data.BalancingData.RarityStars));
        }
        m_colorBindingSwitcher.SwitchBinding(data.BalancingData.EvolutionState);

        if (m_flockerSellValue != null)
        {
            // Gold value is cast to int, so fractions are truncated before formatting.
            m_flockerSellValue.text = DIContainer.NumberFormatProvider.GetResourceAmountFormat((int)GetFlockerGoldValue());
        }
    }

    /// <summary>
    /// Refreshes the evolution display with the current flocker.
    /// </summary>
    public void OnBioClicked()
    {
        m_flockerEvolutionProgress.SetData(m_bird);
    }

    private string GetPrestigeLevelText(int p)
    {
        return p.ToString();
    }

    /// <summary>
    /// Shows the shiny container when either flag is set and each badge for its own flag. Each
    /// multiplier label is filled only when the label exists and the balancing value is found.
    /// </summary>
    private void SetShiny()
    {
        m_shinyGoldObj.transform.parent.gameObject.SetActive(m_bird.Data.IsShinyGold || m_bird.Data.IsShinyExp);
        m_shinyExpObj.SetActive(m_bird.Data.IsShinyExp);
        m_shinyGoldObj.SetActive(m_bird.Data.IsShinyGold);

        float value;
        if (m_shinyGoldValue != null && DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShinyMultiplierGold", out value))
        {
            m_shinyGoldValue.text = DIContainer.NumberFormatProvider.GetBattleStatsFractionalFormat((1f + value));
        }
        if (m_shinyExpValue != null && DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShinyMultiplierExp", out value))
        {
            m_shinyExpValue.text = DIContainer.NumberFormatProvider.GetBattleStatsFractionalFormat((1f + value));
        }
    }

    /// <summary>
    /// With a leader skill, set flockers use the set box and others use the leader box, and the
    /// combat skill goes to the combat box if present. Without a leader skill, the combat box is
    /// hidden and any combat skill is shown in the leader box, which is made visible either way.
    /// </summary>
    private void SetSkills(FlockerCombatantData combatant, FlockerSharedGameData flockerData, bool removeDamageNumbers)
    {
        if (combatant.LeaderSkillBalancing != null)
        {
            if (flockerData.IsSetFlocker(DIContainerBalancing.FlockerSetBalancingDataProvider))
            {
                this.m_setSkill.SetActiveSkill(combatant, combatant.LeaderSkillBalancing, m_birdCharacterController, removeDamageNumbers);
                m_leaderSkill.gameObject.SetActive(false);
                m_setSkill.gameObject.SetActive(true);
            }
            else
            {
                this.m_leaderSkill.SetActiveSkill(combatant, combatant.LeaderSkillBalancing, m_birdCharacterController, removeDamageNumbers);
                m_leaderSkill.gameObject.SetActive(true);
                m_setSkill.gameObject.SetActive(false);
            }

            if (combatant.SkillBalancing != null)
            {
                this.m_combatSkill.SetActiveSkill(combatant, combatant.SkillBalancing, m_birdCharacterController, removeDamageNumbers);
                m_combatSkill.gameObject.SetActive(true);
            }
            else
            {
                m_combatSkill.gameObject.SetActive(false);
            }
        }
        else
        {
            m_combatSkill.gameObject.SetActive(false);
            if (combatant.SkillBalancing != null)
            {
                this.m_leaderSkill.SetActiveSkill(combatant, combatant.SkillBalancing, m_birdCharacterController, removeDamageNumbers);
                m_leaderSkill.gameObject.SetActive(true);
            }
            else
                m_leaderSkill.gameObject.SetActive(true);
        }
        // Applied after the boxes are filled so the animator matches the current leader skill
        // situation.
        SetLeaderSkillStateDefault();
    }

    /// <summary>
    /// Fills the colour, bio and evolution progress. When no progression entry is returned, the
    /// flocker is shown at its maximum, "3/3" above three stars and "2/2" otherwise; for example,
    /// state 1 with four stars shows "1/3".
    /// </summary>
    private void SetBio(FlockerSharedGameData flockerData)
    {
        m_flockerColor.text = DIContainer.GetLocaService().Tr("flocker_colour_" + flockerData.BalancingData.BirdType.ToString().ToLower() + "_label");
        m_flockerBio.text = DIContainer.GetLocaService().Tr(flockerData.BalancingData.LocaBaseId + "_bio");
        var data = flockerData.GetEvolutionProgression(DIContainerBalancing.EvolutionProgressionBalancingDataProvider, DIContainer.Logger);
        string progress = string.Empty;
        if (data != null)
        {
            progress = data.EvolutionState.ToString();
            if (data.RarityStars > 3)
            {
                progress += "/3";
            }
            else
            {
                progress += "/2";
            }
        }
        else
        {
            if (flockerData.BalancingData.RarityStars > 3)
            {
                progress += "3/3";
            }
            else
            {
                progress += "2/2";
            }
        }
        m_evolutionProgress.text = progress;
        int maxEvolution = GetMaxEvolution(flockerData);

        m_flockerEvolutionProgress.SetData(flockerData);
    }

    /// <summary>
    /// Sets the locked flag first and evaluates it. Active is set only for the combat leader, and
    /// inactive only when a controller exists for a non-leader, so outside combat both stay false.
    /// </summary>
    private void SetLeaderSkillStateDefault()
    {
        bool isLeader = false;
        if (m_birdCharacterController != null)
        {
            isLeader = m_birdCharacterController.IsLeader;
        }

        if (anim != null)
        {
            bool leaderSkillUnlocked = DIContainer.Player.IsLeaderSkillUnlocked(DIContainerLogic.InventoryService);
            // set locked state: unlock conditions were not met -> no active/inactive state!
            anim.SetBool("LeaderskillIsLocked", !leaderSkillUnlocked);
            anim.Update(0);
            anim.SetBool("LeaderskillIsActive", isLeader);
            anim.SetBool("LeaderskillIsInactive", m_birdCharacterController != null && !isLeader);
        }
    }

    /// <summary>
    /// Sets active and inactive as opposites, unlike the default, which can leave both false.
    /// </summary>
    public void SetLeaderSkillStateActive(bool active)
    {
        if (anim != null)
        {
            anim.SetBool("LeaderskillIsActive", active);
            anim.SetBool("LeaderskillIsInactive", !active);
        }
    }

    #region SetTempFlocker
    /// <summary>
    /// Sets the data for temporary flockers e.g. random tester
    /// </summary>
    /// <param name="gameData"></param>
    public void SetData(FlockerBalancingData gameData)
    {
        // Preview path for a flocker the player may not own. Level and power objects are hidden,
        // and m_isCollectionFlocker stops UpdateData from redrawing.
        anim.SetBool("FlockerPreview", true);
        m_attackAnimator.SetBool("HasColorBonus", false);
        m_powerDisplayRoot.SetActive(false);
        m_isCollectionFlocker = true;
        m_bird = new FlockerSharedGameData(gameData.NameId, DIContainerBalancing.FlockerBalancingDataProvider);

        if (m_flockerPowerObject != null)
        {
            m_flockerPowerObject.SetActive(false);
        }
        if (m_flockerLevelObject != null)
        {
            m_flockerLevelObject.SetActive(false);
        }
        if (m_flockerPowerLabelObject != null)
        {
            m_flockerPowerLabelObject.SetActive(false);
        }

        m_flockerBalancingData = gameData;

        m_flockerName.text = DIContainer.GetLocaService().GetItemName(m_flockerBalancingData.LocaBaseId);

        // Crystal previews switch to the totem layout with the same three localized texts as owned
        // crystals.
        if (m_bird.IsCrystal(DIContainerLogic.RequirementService))
        {
            anim.SetTrigger("SetTotemDetails");
            m_totemDescLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_desc");
            m_totemSourceLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_sources");
            m_totenHeaderLabel.text = DIContainer.GetLocaService().Tr(m_bird.BalancingData.LocaBaseId + "_effect");
            m_powerDisplayRoot.SetActive(false);
        }

        List<int> values = null;
        // If either rating list is missing, the method logs and returns early, leaving the stars,
        // colour binding, model, skills and bio unset.
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("flocker_rating_value_health", out values))
        {
            DebugLog.Error(GetType(), "Unable to find the health rating in flocker balancing");
            return;
        }
        // With boundaries [0,100,200,300] and health 250, the category is 2, so the fill is 2/3.
        int health = CalculateFlockerRatingCategory(m_flockerBalancingData.HealthContribution, values);
        m_healthPreviewCollection.fillAmount = health / (float)(values.Count - 1);

        values = null;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("flocker_rating_value_damage", out values))
        {
            DebugLog.Error(GetType(), "Unable to find the health rating in flocker balancing");
            return;
        }
        int attack = CalculateFlockerRatingCategory(m_flockerBalancingData.BaseDamage, values);
        m_actionPreviewCollection.fillAmount = attack / (float)(values.Count - 1);

        for (int i = 0; i < m_flockerRarity.Count; i++)
        {
            m_flockerRarity[i].SetActive((i < m_flockerBalancingData.RarityStars));
        }

        m_colorBindingSwitcher.SwitchBinding(m_flockerBalancingData.EvolutionState);

        // A separate flocker object feeds the render, skills and bio, with skill level set to 1.
        FlockerSharedGameData gData = new FlockerSharedGameData(gameData.NameId, DIContainerBalancing.FlockerBalancingDataProvider);

        FlockerCombatantData combatantData = CombatantFactory.CreateFlockerCombatantData(gData);

        gData.SkillLevel = 1;

        m_uiChild.m_RenderTextureManager.RenderContent("FlockerDetail", new List<ContentNameAndModelPair> { new ContentNameAndModelPair(m_flockerBalancingData.AssetBaseId + "_UI", gData) }, m_flockerDisplay);

        SetSkills(combatantData, gData, true);
        SetBio(gData);
    }

    /// <summary>
    /// Calculates the rating category between Rating Values that are set in the balancing data e.g. Health: 0 ... 1
    /// </summary>
    public int CalculateFlockerRatingCategory(int value, List<int> boundaries)
    {
        int i = boundaries.Count;
        while (i-- > 0)
        {
            if (value > boundaries[i])
            {
                if (i == 0)
                {
                    return 1;
                }
                else
                {
                    return i;
                }
            }
        }
        return 0;
    }
    #endregion SetTempFlocker

    /// <summary>
    /// Returns the highest EvolutionState among progression entries with the same star count, or 0
    /// when none match.
    /// </summary>
    private int GetMaxEvolution(FlockerSharedGameData data)
    {
        int evolution = 0;
        List<EvolutionProgressionBalancingData> progression = DIContainerBalancing.EvolutionProgressionBalancingDataProvider.GetBalancingDataList();
        foreach (var progress in progression)
        {
            if (progress.RarityStars == data.BalancingData.RarityStars)
            {
                if (progress.EvolutionState > evolution)
                {
                    evolution = progress.EvolutionState;
                }
            }
        }
        return evolution;
    }

    /// <summary>
    /// Fires the substate trigger, evaluates it at once, then clears the three substate triggers so
    /// none linger into a later transition.
    /// </summary>
    public override void SetSubstate(string substate)
    {
        anim.SetTrigger(substate);
        anim.Update(0);
        anim.ResetTrigger("Management");
        anim.ResetTrigger("Combat");
        anim.ResetTrigger("Gacha");
        m_uiChild.AdjustElementInfoToSubstate(substate);
    }

    /// <summary>
    /// Stops the model render and unsubscribes, so it runs once for each SetData registration.
    /// </summary>
    private void RemoveRenderer()
    {
        m_uiChild.m_RenderTextureManager.StopRenderContent("FlockerDetail");
        m_uiChild.RemoveFinished.RemoveListener(RemoveRenderer);
    }

    /// <Summary>
    /// Called when the close button has been pressed.
    /// </Summary>
    public void OnCloseButtonPressed()
    {
        if (!m_returnToBattlePrep)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
            if (m_state == FlockerDetailState.Evolution)
            {
                AppRatingHandler handler = MonoBehaviourRegistry.Instance.GetMonoBehaviour<AppRatingHandler>();
                if (handler != null)
                {
                    handler.TriggerPromptWhenPossible(AppRatingHandler.AppRatingTrigger.FlockerEvolution);
                    handler.ShowAppRatingPromptIfPossible();
                }
            }
        }
        else
        {
            m_uiChild.RemoveCurrentUiState();
            UIRoot root = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
            BattlePreparationMainUI battlePreparation = MonoBehaviourRegistry.Instance.GetMonoBehaviour<BattlePreparationMainUI>();
            root.AddUiState("StartCombat");
            battlePreparation.ResetUIState();
            m_returnToBattlePrep = false;
        }
    }

    public void OnSellButtonPressed()
    {
        // Ignores presses while a server request is running.
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            return;
        }

        // The last flocker in the inventory cannot be sold; the team manager is refreshed instead.
        if (DIContainer.GetPlayerProfile().Inventory.Flockers.Count == 1)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RefreshUiState("TeamManager");
            return;
        }

        // Flockers in the selected team are refused with a toast.
        if (DIContainer.Player.SelectedFlockerList.Contains(m_bird.Data.UniqueId))
        {
            UIRoot.ShowToast("Generic", new Dictionary<string, string>() {
                { "Header", DIContainer.GetLocaService().Tr("common_warning_toast_sellfromteam_header") },
                { "Content", DIContainer.GetLocaService().Tr("common_warning_toast_sellfromteam_label") } });
            return;
        }

        TeamManagerMainUI teamManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<TeamManagerMainUI>();
        // The top-percent check runs only when a TeamManagerMainUI is registered; otherwise it
        // counts as false.
        bool isFlockerInTop2 = teamManager != null ? teamManager.m_flockerInventory.IsFlockerInTopPercent(m_bird, teamManager.m_FusionUI.m_topflockerPercentage) : false;
        bool flockerIsEvolving = DIContainer.Player.IsFlockerInEvolution(m_bird);

        // Selling an evolving flocker needs confirmation; confirming aborts the evolution first
        // and then starts the sale.
        if (flockerIsEvolving)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("{flocker}", m_bird.CharacterLocalizedName);
            parameters.Add("{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(teamManager.m_FusionUI.m_topflockerPercentage * 100));

            UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr(isFlockerInTop2 ? "common_warning_confirmation_sellhighevolving_header" : "common_warning_confirmation_sellevolving_header"),
                DIContainer.GetLocaService().Tr(isFlockerInTop2 ? "common_warning_confirmation_sellhighevolving_label" : "common_warning_confirmation_sellevolving_label", parameters),
                () => teamManager.m_EvolutionUI.AbortEvolutionAndExecuteAction(() => StartCoroutine(EvaluateSellOnServer())),
                null
            );
            return;
        }

        // A top-percent flocker that is not evolving also needs confirmation before the sale
        // starts.
        if (isFlockerInTop2)
        {
            var parameters = new Dictionary<string, string>();
            parameters.Add("{bird}", m_bird.CharacterLocalizedName);
            parameters.Add("{percent}", DIContainer.NumberFormatProvider.GetBattleStatsFormat(teamManager.m_FusionUI.m_topflockerPercentage * 100));

            UIRoot.ShowConfirmationPopup(DIContainer.GetLocaService().Tr("common_warning_confirmation_sellhighflocker_header"),
                DIContainer.GetLocaService().Tr("common_warning_confirmation_sellhighflocker_label", parameters),
                () => StartCoroutine(EvaluateSellOnServer()), null);
            return;
        }

        StartCoroutine(EvaluateSellOnServer());
    }

    /// <summary>
    /// Checks for a running request again because a popup may have delayed the call. It sets the
    /// menu transition flag while the server sale runs, clears it afterwards, and then closes the
    /// panel.
    /// </summary>
    private IEnumerator EvaluateSellOnServer()
    {
        if (DIContainerWeb.IsRequestRunningOnServer)
        {
            yield break;
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
        ServerRequestInvoker serverRequestInvoker = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ServerRequestInvoker>();
        yield return serverRequestInvoker.StartCoroutine(serverRequestInvoker.EvaluateSellOnServerCoroutine(m_bird));
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;

        OnCloseButtonPressed();
    }

    /// <summary>
    /// Takes the fuse gold value, or 0 when there is none, and multiplies it by 1 plus the shiny
    /// gold multiplier for shiny flockers. For example, 200 gold with a multiplier of 0.5 gives
    /// 300.
    /// </summary>
    private float GetFlockerGoldValue()
    {
        FlockerFuseValuesBalancingData fuseValues = m_bird.GetFuseValues(DIContainerBalancing.FlockerFuseValuesBalancingDataProvider);
        float baseValue = fuseValues != null ? fuseValues.GoldValue : 0f;

        if (m_bird.Data.IsShinyGold)
        {
            float multiplier = 1f;
            DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetFloat("ShinyMultiplierGold", out multiplier);
            baseValue *= 1f + multiplier;
        }

        return baseValue;
    }

    public void ExecuteSkill()
    {
        // Only removes itself as a listener.
        m_uiChild.RemoveFinished.RemoveListener(ExecuteSkill);
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // Set before the base transition so the button state is correct when the panel appears.
        m_sellButton.interactable = IsSellUnlocked();
        base.StartAddUiStateTransition(_eMenuTransition);
    }

    /// <summary>
    /// Selling is unlocked while the lock item count is zero or less.
    /// </summary>
    private bool IsSellUnlocked()
    {
        return DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_sell") <= 0;
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
    }

    /// <summary>
    /// A positive lock item count always forces Saleable off. Otherwise the flocker must not be on
    /// an adventure and the caller must allow selling.
    /// </summary>
    public void SetSellable(bool sellable)
    {
        if (DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_unlock_lock_sell") > 0)
        {
            anim.SetBool("Saleable", false);
        }
        else if (anim != null)
        {
            anim.SetBool("Saleable", !m_flockersOnAdventures.Contains(this.m_bird.Data.UniqueId) && sellable);
        }
    }

    public void SetReturnToBattlePrep()
    {
        m_returnToBattlePrep = true;
    }

    /// <summary>
    /// Returns 1 plus the percentage from the first increasedamage effect that has
    /// IncreaseDamageInPercent; for example, 25 gives 1.25. Falls back to 1 when the skill or its
    /// effects are missing or no effect matches.
    /// </summary>
    private float GetRegionBonus()
    {
        CombatSkillBalancingData combatSkillBalancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData("skill_regionbonus");
        if (combatSkillBalancing == null || combatSkillBalancing.Effects == null || combatSkillBalancing.Effects.Count <= 0)
        {
            return 1;
        }
        foreach (string effectId in combatSkillBalancing.Effects)
        {
            AttackEffectBalancingData attackEffect = DIContainerBalancing.AttackEffectBalancingDataProvider.GetBalancingData(effectId);
            if (attackEffect == null || !attackEffect.Component.EqualsIgnoreCase("increasedamage"))
            {
                continue;
            }
            float regionBonus = 0.0f;
            if (!attackEffect.Parameters.TryGetValue("IncreaseDamageInPercent", out regionBonus))
            {
                continue;
            }
            return 1 + (regionBonus / 100.0f);
        }
        return 1;
    }

    #endregion Public Methods
}
