/*
 * Shows a pig's model rendered into a RawImage together with its name, category, health and up to
 * two skills. SetCombatData covers a pig in combat, with live health and the level shown.
 * SetData(PigGameData) covers an owned pig. SetData(PigBalancingData, ...) and SetCollectionData
 * cover a preview built from balancing data, with a rated health bar and hidden damage values. The
 * first two paths end in SetData(PigCombatantData), which hooks RemoveRenderer so that the
 * "pigdetails" rendering stops when the scene is removed.
 */
using Chimera.UI;
using System.Collections.Generic;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;
using UnityEngine.UI;

public class PigDetailsUI : BaseUIScene
{
    [SerializeField]
    private RawImage                  m_pigDisplay;
    [SerializeField]
    private TextMeshProUGUI           m_pigName;
    [SerializeField]
    private TextMeshProUGUI           m_pigHealth;
    [SerializeField]
    private TextMeshProUGUI           m_pigLevel;
    [SerializeField]
    private TextMeshProUGUI           m_pigCategory;
    [SerializeField]
    private Image                     m_healthBar;
    [SerializeField]
    private GameObject                m_healthBarObject;
    [SerializeField]
    private GameObject                m_levelObject;
    [SerializeField]
    private GameObject                m_attackCooldownObject;
    [SerializeField]
    private GameObject                m_attackDisplayObject;
    [SerializeField]
    private GameObject                m_previewDisplayObject;

    private PigCombatantData          m_combatant;
    /// <summary>
    /// The DataObject of m_combatant, cast to PigGameData and read for the name and category.
    /// </summary>
    private PigGameData               m_pig;

    /// <summary>
    /// Set only by SetCombatData. When it is not null, the health text and bar come from it.
    /// </summary>
    private PigCharacterController    m_pigCharacterController;

    [SerializeField]
    private List<SkillBlind>          m_pigSkillBlinds = new List<SkillBlind>();

    protected override void Awake()
    {
        base.Awake();
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<PigDetailsUI>(this);
    }

    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<PigDetailsUI>();
        }
    }

    public void SetCombatData(PigCharacterController combatPigCharacterController)
    {
        m_attackDisplayObject.SetActive(true);
        m_previewDisplayObject.SetActive(false);

        if (m_levelObject != null)
        {
            m_levelObject.SetActive(true);
        }

        // Assigned before SetData, so the controller's live-health branch is taken.
        m_pigCharacterController        = combatPigCharacterController;
        SetData(m_pigCharacterController.Combatant as PigCombatantData);
    }

    public void SetData(PigGameData data)
    {
        m_attackDisplayObject.SetActive(true);
        m_previewDisplayObject.SetActive(false);

        if (m_levelObject != null)
        {
            m_levelObject.SetActive(false);
        }

        // Builds combat values from the game data, so an owned pig is shown as a combatant, with
        // its level hidden.
        PigCombatantData combatantData = CombatantFactory.CreatePigCombatantData(data);

        SetData(combatantData);
    }

    public void SetData(PigCombatantData data)
    {
        m_healthBarObject.SetActive(true);
        m_attackCooldownObject.SetActive(true);

        m_combatant                     = data;
        m_pig                           = m_combatant.DataObject as PigGameData;

        // Removing before adding keeps exactly one registration across repeated SetData calls.
        m_uiChild.RemoveFinished.RemoveListener(RemoveRenderer);
        m_uiChild.RemoveFinished.AddListener(RemoveRenderer);

        // The model asset id is "<CharacterAssetId>_UI". SetArmStance runs after this because it
        // works on the content that was just rendered.
        m_uiChild.m_RenderTextureManager.RenderContent("pigdetails", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(m_combatant.BalancingData.CharacterAssetId + "_UI", m_pig) }, m_pigDisplay);

        SetArmStance();

        m_pigName.text                  = m_pig.CharacterLocalizedName;
        m_pigCategory.text              = DIContainer.GetLocaService().Tr(m_pig.BalancingData.PigCategoryLocaID, "loca not found");

        if (m_pigCharacterController != null)
        {
            m_pigHealth.text            = DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_pigCharacterController.CurrentHealth) + "/" + DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_pigCharacterController.ModifiedHealth);
            // Fills the bar as current health over modified health.
            m_healthBar.fillAmount      = m_pigCharacterController.CurrentHealth / m_pigCharacterController.ModifiedHealth;
        }
        else
        {
            // Without a controller, only total health is shown and the bar is full.
            m_pigHealth.text            = DIContainer.NumberFormatProvider.GetBattleStatsFormat(m_combatant.Health);
            m_healthBar.fillAmount      = 1.0f;
        }

        SetSkills(m_combatant, false);
    }

    private void SetSkills(PigCombatantData combatant, bool obfuscateDamage)
    {
        m_pigSkillBlinds[0].SetActiveSkill(combatant, combatant.SkillBalancing, m_pigCharacterController, obfuscateDamage);

        bool hasSecondSkill = false;

        foreach (CombatSkillBalancingData balancing in combatant.SpecialSkillBalancingDatas)
        {
            if (balancing.Type == SkillTypes.Passive)
            {
                Debug.LogError("found passive skill : " + balancing.NameId);

                m_pigSkillBlinds[1].SetActiveSkill(combatant, balancing, m_pigCharacterController, obfuscateDamage);

                hasSecondSkill = true;
                break;
            }
        }

        m_pigSkillBlinds[1].gameObject.SetActive(hasSecondSkill);
        anim.SetBool("HasTwoSkills", hasSecondSkill);
    }

    /// <summary>
    /// Builds a level 1 pig with the given team power and difficulty. The name uses the
    /// "&lt;LocaId&gt;_name" key.
    /// </summary>
    public void SetData(PigBalancingData data, int forcedTeamPower, int difficulty)
    {
        CombatParticipantSharedDataObject sharedDataObject = new CombatParticipantSharedDataObject();
        sharedDataObject.Level = 1;

        PigGameData pigGameData = new PigGameData(data, sharedDataObject, forcedTeamPower, difficulty);
        PigCombatantData combatantData = CombatantFactory.CreatePigCombatantData(pigGameData);

        m_pigName.text = DIContainer.GetLocaService().Tr(data.LocaId + "_name");
        m_attackDisplayObject.SetActive(false);
        m_previewDisplayObject.SetActive(true);

        if (m_levelObject != null)
        {
            m_levelObject.SetActive(false);
        }

        m_healthBar.fillAmount = GetHealthBarFill(pigGameData.GetHealth(DIContainerBalancing.CombatValueProgressionBalancingDataProvider, null));
        m_pigCategory.text = DIContainer.GetLocaService().Tr(data.PigCategoryLocaID, "loca not found");

        m_uiChild.m_RenderTextureManager.RenderContent("pigdetails", new List<ContentNameAndModelPair>() { new ContentNameAndModelPair(data.CharacterAssetId + "_UI", pigGameData) }, m_pigDisplay);

        SetArmStance();
        SetSkills(combatantData, true);
    }

    /// <summary>
    /// Walks the "pig_rating_value_health" thresholds from the last entry down and returns
    /// index/(count-1) for the first threshold that value exceeds. Thresholds [0,100,200,300] with
    /// health 250 give 2/3. A value at or below every threshold gives 0, and so does a missing
    /// list, after logging an error.
    /// </summary>
    private float GetHealthBarFill(float value)
    {
        List<int> healthRating = null;
        if (!DIContainerBalancing.GlobalGamePlayValuesProvider.TryGetIntList("pig_rating_value_health", out healthRating))
        {
            DebugLog.Error(GetType(), "Unable to find the health rating in flocker balancing");
            return 0.0f;
        }

        int index = healthRating.Count;

        while (index-- > 0)
        {
            if (value > healthRating[index])
            {
                return index / (healthRating.Count - 1.0f);
            }
        }

        return 0.0f;
    }

    /// <summary>
    /// Binds each rendered object's Animator to its arm stance handler and sets the stance on.
    /// Objects that lack either component are skipped.
    /// </summary>
    private void SetArmStance()
    {
        List<GameObject> renderedContent = m_uiChild.m_RenderTextureManager.GetRenderedContent("pigdetails");
        foreach (GameObject content in renderedContent) 
        {
            PigArmStanceHandler pigArmStanceHandler = content.GetComponent<PigArmStanceHandler>();
            if (pigArmStanceHandler == null)
                continue;

            Animator anim = content.GetComponent<Animator>();
            if (anim == null)
                continue;

            pigArmStanceHandler.SetAnimator(anim);
            pigArmStanceHandler.SetBool(true);
        }
    }

    /// <summary>
    /// Only adjusts the child's element info for the substate; the base implementation is not
    /// called.
    /// </summary>
    public override void SetSubstate(string substate)
    {
        m_uiChild.AdjustElementInfoToSubstate(substate);
    }

    /// <summary>
    /// Stops the "pigdetails" rendering and unsubscribes itself, so each registration fires once.
    /// </summary>
    private void RemoveRenderer()
    {
        m_uiChild.m_RenderTextureManager.StopRenderContent("pigdetails");
        m_uiChild.RemoveFinished.RemoveListener(RemoveRenderer);
    }

    public void OnCloseButtonPressed()
    {
        m_UiRoot.RemoveUiState(false, MenuAnimationTransition.None);
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        UIRoot monoBehaviour = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
        // The "Default" substate is applied only when the base root state is "Combat".
        if (monoBehaviour.BaseRootState == "Combat")
        {
            SetSubstate("Default");
        }
    }

    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartRemoveUiStateTransition(_eMenuTransition);
    }

    public void SetCollectionData(PigBalancingData data)
    {
        // A collection preview uses team power 0 and difficulty 1.
        SetData(data, 0, 1);
    }
}
