/*
 * Combat HUD scene that registers itself in MonoBehaviourRegistry on Awake. Each time its UI state
 * is added, it waits until a CoreGamePlayBase is registered and then hooks the team health events
 * to the two flock health bars; removing the state unhooks them. World-anchored widgets (pig
 * health bars, attack timers, KO markers and damage popups) are parented under their root
 * transforms. They are placed by projecting a world position through the scenery camera to the
 * viewport, dividing by the canvas scale and converting it with the interface camera. Everything
 * else, from skill names and tutorial hints to auto-battle buttons and clan perk countdowns, is
 * driven through Animator triggers.
 */
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData.Friends;
using UnityEngine;
using UnityEngine.UI;

public class CombatUI : BaseUIScene
{
    // ___________ SERIALIZED ___________

    public Transform                    m_PigHealthBarRoot;
    public Transform                    m_AttackTimerRoot;
    public Transform                    m_DefeatMarkerRoot;
    public Transform                    m_DamagePopupRoot;
    /// <summary>
    /// Receives the player team's HealthChanged event from the end of DelayedInit until the remove
    /// transition.
    /// </summary>
    public FlockerTeamHealthBar         m_playerHealthBar;
    /// <summary>
    /// Only subscribed when a CoreGamePlayPvP is registered, but UpdateHealthbars refreshes it in
    /// every mode.
    /// </summary>
    public FlockerTeamHealthBar         m_opponentHealthBar;

    [SerializeField] private TextMeshProUGUI    m_skillDisplayLabel;
    [SerializeField] private Animator           m_skillDisplayAnimation;
    [SerializeField] private Animator           m_autoBattleAnimator;
    [SerializeField] private Animator           m_shootingTutorialPvE;
    [SerializeField] private Animator           m_shootingTutorialPvP;
    [SerializeField] private Animator           m_skillReadyTutorial;
    [SerializeField] private Animator           m_skillReadyAnimator;

    [SerializeField] private TextMeshProUGUI    m_opponentNameLabel;
    [SerializeField] private AvatarDisplay      m_avatarDisplay;

    /// <summary>
    /// Countdown slots. A slot whose Perk is empty counts as free for ShowClanPerkCountdown, and
    /// SetClanPerkCountdown empties it again once its display stops being visible.
    /// </summary>
    [SerializeField] private List<ClanPerkCountdownDisplay> m_clanPerkCountdowns;

    [Header("Tutorial Hint")]
    [SerializeField] private TextMeshProUGUI    m_tutorialHintText;
    [SerializeField] private Image              m_tutorialHintImage;
    [SerializeField] private Animator           m_tutorialHintAnimator;

    // ___________ PRIVATE ___________

    private FriendSharedGameData    m_opponent;
    /// <summary>
    /// Cache for interfaceCamera, filled on first use.
    /// </summary>
    private Camera                  m_interfaceCamera;

    // ___________ PROPERTIES ___________

    private Camera sceneryCamera { get { return Camera.main; } }
    /// <summary>
    /// Reads the camera from m_UiRoot, which Awake assigns, so it must not be used before Awake
    /// runs. After the first read, the cached value is returned.
    /// </summary>
    private Camera interfaceCamera
    {
        get
        {
            return m_interfaceCamera ??
                  (m_interfaceCamera = m_UiRoot.m_InterfaceCamera);
        }
    }

    // ___________ IMPLEMENTATION ___________

    protected override void Awake()
    {
        base.Awake();

        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }

        // The widget placement, the pause state and interfaceCamera all go through this root.
        m_UiRoot = FindObjectOfType<UIRoot>();
    }

    /// <summary>
    /// Every add of the state starts another DelayedInit coroutine. The auto-battle controls are
    /// shown only when the unlock item is owned.
    /// </summary>
    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);

        if (IsAutoBattleUnlocked())
        {
            m_autoBattleAnimator.SetTrigger("Show");
        }

        StartCoroutine(DelayedInit());
    }

    /// <summary>
    /// Null until SetOpponent receives a non-null opponent.
    /// </summary>
    public FriendSharedGameData GetOpponent()
    {
        return m_opponent;
    }

    /// <summary>
    /// The do-while always waits at least one frame. After that it polls once per frame, with no
    /// time limit, until gameplay has registered.
    /// </summary>
    private IEnumerator DelayedInit()
    {
        // only available when in combat
        do
        {
            yield return null;
        } while (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() == null);

        // assign event to player team
        CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (coreGamePlay != null)
        {
            // removed first so that events will not get subscribed twice
            coreGamePlay.m_PlayerFlockerTeam.HealthChanged -= m_playerHealthBar.HealthChanged;
            coreGamePlay.m_PlayerFlockerTeam.HealthChanged += m_playerHealthBar.HealthChanged;
        }

        // assign event to opponent team
        CoreGamePlayPvP coreGamePlayPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
        if (coreGamePlayPvP != null)
        {
            // removed first so that events will not get subscribed twice
            coreGamePlayPvP.m_opponentFlockerTeam.HealthChanged -= m_opponentHealthBar.HealthChanged;
            coreGamePlayPvP.m_opponentFlockerTeam.HealthChanged += m_opponentHealthBar.HealthChanged;
        }

        // make sure to show the combat UI
        SetSubstate("Default");
        // anim is not shown here; this only passes whether the match is PvP.
        anim.SetBool("PvP", coreGamePlayPvP != null);
    }

    public void Hide()
    {
        anim.SetTrigger("Hide");
        if(IsAutoBattleUnlocked())
        {
            m_autoBattleAnimator.SetTrigger("Hide");
        }
    }

    /// <summary>
    /// base.StartRemoveUiStateTransition is not called here; OnRemoveFinished is called directly
    /// instead. The unsubscriptions mirror DelayedInit, and each one is skipped when its gameplay
    /// object is not registered.
    /// </summary>
    public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        // immediately cycle through remove sequence, because we want our combat ui to disappear before entering main menu
        m_uiChild.OnRemoveFinished();

        // unsubscribe when leaving ui
        CoreGamePlayBase coreGamePlay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if (coreGamePlay != null)
        {
            coreGamePlay.m_PlayerFlockerTeam.HealthChanged -= m_playerHealthBar.HealthChanged;
        }

        CoreGamePlayPvP coreGamePlayPvP = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
        if (coreGamePlayPvP != null)
        {
            coreGamePlayPvP.m_opponentFlockerTeam.HealthChanged -= m_opponentHealthBar.HealthChanged;
        }

        if (IsAutoBattleUnlocked())
        {
            m_autoBattleAnimator.SetTrigger("Hide");
        }
    }

    public void ShowSkillReady()
    {
        if (m_skillReadyAnimator != null)
        {
            m_skillReadyAnimator.SetTrigger("Show");
        }
    }

    /// <summary>
    /// Refreshes both bars at once, then yields a single frame, so a caller that yields on this
    /// coroutine resumes on the next frame.
    /// </summary>
    public IEnumerator UpdateHealthbars()
    {
        m_playerHealthBar.UpdateHealth();
        m_opponentHealthBar.UpdateHealth();

        yield return null;
    }

    public void ShowSkillName(string skillName)
    {
        m_skillDisplayLabel.text = skillName;
        m_skillDisplayAnimation.SetTrigger("Show");
    }

    /// <summary>
    /// Both triggers are reset before one is set, so only the latest request stays queued: Show
    /// then Hide in the same frame leaves only Hide. The two methods below follow the same pattern.
    /// </summary>
    public void ShowShootingTutorialPvE(bool flag)
    {
        m_shootingTutorialPvE.ResetTrigger("Show");
        m_shootingTutorialPvE.ResetTrigger("Hide");
        m_shootingTutorialPvE.SetTrigger(flag ? "Show" : "Hide");
    }

    public void ShowShootingTutorialPvP(bool flag)
    {
        m_shootingTutorialPvP.ResetTrigger("Show");
        m_shootingTutorialPvP.ResetTrigger("Hide");
        m_shootingTutorialPvP.SetTrigger(flag ? "Show" : "Hide");
    }

    public void ShowSkillTutorialPvE(bool flag)
    {
        m_skillReadyTutorial.ResetTrigger("Show");
        m_skillReadyTutorial.ResetTrigger("Hide");
        m_skillReadyTutorial.SetTrigger(flag ? "Show" : "Hide");
    }

    /// <summary>
    /// Unregisters by type, matching the registration in Awake.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<CombatUI>();
        }
    }

    /// <summary>
    /// Placement example: a world point in the middle of the scenery view gives viewport (0.5,
    /// 0.5). With a CanvasScale of 2 that becomes (0.25, 0.25), which the interface camera turns
    /// into the screen point used as anchoredPosition. Assigning the divided Vector3 to a Vector2
    /// drops the depth component. After placement, SetFollowTransform keeps the bar tracking
    /// worldTransform.
    /// </summary>
    public void AddPigHealthBar(PigHealthBarDisplay healthBar, Transform worldTransform)
    {
        // set parent
        RectTransform screenTransform = healthBar.GetComponent<RectTransform>();
        healthBar.transform.SetParent(m_PigHealthBarRoot);

        // import: we always need to calculate by using virtual cavas scale because of how the health bar follows a world transform
        Vector2 viewportPoint = sceneryCamera.WorldToViewportPoint(worldTransform.position) / m_uiChild.CanvasScale;
        Vector2 screenPoint = interfaceCamera.ViewportToScreenPoint(viewportPoint);

        screenTransform.anchoredPosition = screenPoint;
        // SetParent keeps the world scale by default, which alters localScale under the new
        // parent, so the scale is set back to one here.
        screenTransform.localScale = Vector3.one;

        healthBar.SetFollowTransform(worldTransform, m_uiChild, sceneryCamera, interfaceCamera);

        // reset z-coord due to weird positioning errors caused by follow cam transform
        screenTransform.localPosition = new Vector3(screenTransform.localPosition.x, screenTransform.localPosition.y, 0);
    }

    /// <summary>
    /// Destroy takes effect after the current update loop, not immediately.
    /// </summary>
    public void RemoveHealthBar(GameObject healthBar)
    {
        Destroy(healthBar);
    }

    public bool IsAutoBattleUnlocked()
    {
        if(!DIContainerLogic.InventoryService.CheckForItem(DIContainer.Player.Inventory, "item_unlock_autobattle"))
        {
            return false;
        }

        return true;
    }

    public void SetAutoBattleVisibility(bool visible)
    {
        if(m_autoBattleAnimator == null)
        {
            return;
        }

        // A request to show while auto battle is locked does nothing. After Show, the button
        // triggers are synced to the gameplay's current auto-battle and speed flags.
        if(visible && IsAutoBattleUnlocked())
        {
            m_autoBattleAnimator.SetTrigger("Show");

            CoreGamePlayBase coreGameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
            if(coreGameplay != null)
            {
                SetAutoBattleButtons(coreGameplay.AutoBattleActive, coreGameplay.AutoBattleSpeedIncreased);
            }
        }
        else if(!visible)
        {
            m_autoBattleAnimator.SetTrigger("Hide");
        }
    }

    /// <summary>
    /// Clears a Hide trigger that the animator has not yet consumed.
    /// </summary>
    public void ResetAutoBattleButtonTrigger()
    {
        if(m_autoBattleAnimator == null)
        {
            return;
        }

        m_autoBattleAnimator.ResetTrigger("Hide");
    }

    /// <summary>
    /// Does nothing without gameplay or after the game has finished. The flag is toggled first, so
    /// the trigger reflects the new value, and switching auto battle on also fires SlowDown.
    /// </summary>
    public void ToggleAutoBattle()
    {
        CoreGamePlayBase coreGameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if(coreGameplay == null || coreGameplay.IsGameFinished)
        {
            return;
        }

        coreGameplay.ToggleAutoBattle();

        m_autoBattleAnimator.SetTrigger(coreGameplay.AutoBattleActive ? "Start" : "Stop");
        if(coreGameplay.AutoBattleActive)
        {
            m_autoBattleAnimator.SetTrigger("SlowDown");
        }
    }

    public void ToggleAutoBattleSpeed()
    {
        CoreGamePlayBase coreGameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        if(coreGameplay == null || coreGameplay.IsGameFinished)
        {
            return;
        }

        // Flips the speed flag, then reads it back to choose between SpeedUp and SlowDown.
        coreGameplay.SetAutoBattleSpeedIncrease(!coreGameplay.AutoBattleSpeedIncreased);
        m_autoBattleAnimator.SetTrigger(coreGameplay.AutoBattleSpeedIncreased ? "SpeedUp" : "SlowDown");
    }

    /// <summary>
    /// Sets two triggers per call, one for on or off and one for speed.
    /// </summary>
    public void SetAutoBattleButtons(bool active, bool speedIncreased)
    {
        m_autoBattleAnimator.SetTrigger(active ? "Start" : "Stop");
        m_autoBattleAnimator.SetTrigger(speedIncreased ? "SpeedUp" : "SlowDown");
    }

    public void AddAttackTimer(PigAttackTimerDisplay attackTimer, Transform worldTransform)
    {
        RectTransform screenTransform = attackTimer.GetComponent<RectTransform>();
        attackTimer.transform.SetParent(m_AttackTimerRoot);

        Vector2 viewportPoint = sceneryCamera.WorldToViewportPoint(worldTransform.position) / m_uiChild.CanvasScale;
        Vector2 screenPoint = interfaceCamera.ViewportToScreenPoint(viewportPoint);

        screenTransform.anchoredPosition = screenPoint;
        screenTransform.localScale = Vector3.one;

        attackTimer.SetFollowTransform(worldTransform, m_uiChild, sceneryCamera, interfaceCamera);

        // reset z-coord due to weird positioning errors caused by follow cam transform
        screenTransform.localPosition = new Vector3(screenTransform.localPosition.x, screenTransform.localPosition.y, 0);
    }

    /// <summary>
    /// Loads and instantiates the KOMarker itself and returns the instance for the caller to keep.
    /// Unlike health bars and attack timers, it does not follow the world transform after
    /// placement. Its Animator, if it has one, gets Show.
    /// </summary>
    public GameObject AddDefeatMarker(Transform worldTransform)
    {
        // instantiate new
        GameObject marker = Instantiate(DIContainer.GetAssetProvider("AssetProviderHUDElements").GetObject("KOMarker") as GameObject);

        if(marker != null)
        {
            RectTransform screenTransform = marker.GetComponent<RectTransform>();
            marker.transform.SetParent(m_DefeatMarkerRoot);

            // calculate screen pos via world reference
            Vector2 viewportPoint = sceneryCamera.WorldToViewportPoint(worldTransform.position) / m_uiChild.CanvasScale;
            Vector2 screenPoint = interfaceCamera.ViewportToScreenPoint(viewportPoint);

            // set pos
            screenTransform.anchoredPosition = screenPoint;
            screenTransform.localScale = Vector3.one;

            Vector3 pos = marker.transform.localPosition;
            pos.z = 0;
            marker.transform.localPosition = pos;

            // start animation
            Animator animator = marker.GetComponent<Animator>();
            if(animator != null)
            {
                animator.SetTrigger("Show");
            }

            // reset z-coord due to weird positioning errors caused by follow cam transform
            screenTransform.localPosition = new Vector3(screenTransform.localPosition.x, screenTransform.localPosition.y, 0);
        }

        return marker;
    }

    /// <summary>
    /// Takes an existing popup and places it the same way as the other widgets. Because there is no
    /// follow call, the popup stays at the point computed here.
    /// </summary>
    public void AddDamagePopup(GameObject damagePopup, Transform worldTransform)
    {
        RectTransform screenTransform = damagePopup.GetComponent<RectTransform>();
        damagePopup.transform.SetParent(m_DamagePopupRoot);

        Vector2 viewportPoint = sceneryCamera.WorldToViewportPoint(worldTransform.position) / m_uiChild.CanvasScale;
        Vector2 screenPoint = interfaceCamera.ViewportToScreenPoint(viewportPoint);

        screenTransform.anchoredPosition = screenPoint;
        screenTransform.localScale = Vector3.one;

        Vector3 pos = damagePopup.transform.localPosition;
        pos.z = 0;
        damagePopup.transform.localPosition = pos;

        // reset z-coord due to weird positioning errors caused by follow cam transform
        screenTransform.localPosition = new Vector3(screenTransform.localPosition.x, screenTransform.localPosition.y, 0);
    }

    public void RemoveAttackTimer(GameObject attackTimer)
    {
        Destroy(attackTimer);
    }

    public void TogglePause()
    {
        TogglePauseWuithReturnValue();
    }

    /// <summary>
    /// Returns false and changes nothing while the UI is transitioning, has no current state, has a
    /// tutorial pending, or is in a state other than Combat or CombatPause. A running time scale
    /// means pause: the CombatPause state is added and time is stopped. A zero time scale only
    /// unpauses through TimeScaleMgr and does not remove the CombatPause state here.
    /// </summary>
    public bool TogglePauseWuithReturnValue()
    {
        UIRoot uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();

        if (uiRoot.IsInTransition() || uiRoot.IsInMenuTransitionRunning ||
            string.IsNullOrEmpty(uiRoot.CurrentState) || uiRoot.IsTutorialPending)
        {
            return false;
        }

        if (uiRoot.CurrentState != "Combat" && uiRoot.CurrentState != "CombatPause")
        {
            return false;
        }

        if (Time.timeScale > 0)
        {
            m_UiRoot.AddUiState("CombatPause");
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(true);
        }
        else
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().SetPause(false);
        }

        return true;
    }

    /// <summary>
    /// A null opponent is ignored and the previous one is kept. Without Data or a player name, the
    /// label shows the localized unknown-player text. The avatar is updated only if a display is
    /// assigned.
    /// </summary>
    public void SetOpponent(FriendSharedGameData opponent)
    {
        if (opponent == null)
            return;

        m_opponent = opponent;

        if (m_opponentNameLabel != null)
        {
            if (opponent == null || opponent.Data == null || string.IsNullOrEmpty(opponent.Data.SocialPlayerName))
            {
                m_opponentNameLabel.text = DIContainer.GetLocaService()
                    .Tr("common_unknownplayer_name");
            }
            else
            {
                m_opponentNameLabel.text = opponent.Data.SocialPlayerName;
            }
        }

        if (m_avatarDisplay)
        {
            m_avatarDisplay.SetModel(opponent);
        }
    }

    /// <summary>
    /// Turn counts of zero or less are ignored. Slots are scanned in list order, and the first one
    /// that is free or already shows this perk takes it: with slots holding A, nothing and B, a
    /// call for C uses the second slot. If every slot holds another perk, nothing is shown.
    /// </summary>
    public void ShowClanPerkCountdown(string perk, int turns)
    {
        if (turns <= 0)
            return;

        foreach (ClanPerkCountdownDisplay perkCountdown in m_clanPerkCountdowns)
        {
            if (!string.IsNullOrEmpty(perkCountdown.Perk) && !perkCountdown.Perk.Equals(perk))
                continue;

            perkCountdown.SetData(perk, turns);
            break;
        }
    }

    /// <summary>
    /// Updates the slot already showing perk. When UpdateVisibility returns false for the new
    /// count, the slot is freed by clearing Perk. A perk that no slot shows changes nothing.
    /// </summary>
    public void SetClanPerkCountdown(string perk, int turns)
    {
        foreach (ClanPerkCountdownDisplay perkCountdown in m_clanPerkCountdowns)
        {
            if (!perkCountdown.Perk.Equals(perk))
                continue;

            perkCountdown.SetCountdown(turns);
            if (!perkCountdown.UpdateVisibility(turns))
            {
                perkCountdown.Perk = string.Empty;
            }
            break;
        }
    }

    /// <summary>
    /// The sprite is looked up by name in the sprite provider, and a missing or non-sprite object
    /// gives a null sprite.
    /// </summary>
    public void ShowSkillTutorial(string localizedText, string spriteName)
    {
        m_tutorialHintText.text = localizedText;
        m_tutorialHintImage.sprite = DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(spriteName) as Sprite;

        m_tutorialHintAnimator.SetTrigger("Show");
    }

    public void HideSkillTutorial()
    {
        m_tutorialHintAnimator.SetTrigger("Hide");
    }
}
