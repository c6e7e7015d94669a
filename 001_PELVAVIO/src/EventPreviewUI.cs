/*
 * Shows the teaser screen for an upcoming event: its name, teaser description, artwork and a
 * countdown in the largest whole time unit. SetEventStateSetup must come before the state is
 * added, because opening reads both the setup and the teaser timer. The countdown reschedules
 * itself with Invoke and removes the screen once the timer reports finished.
 */
using System;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.UI;

public class EventPreviewUI : BaseUIScene
{
    [SerializeField] private TextMeshProUGUI m_headerLabel;
    [SerializeField] private TextMeshProUGUI m_descriptionLabel;
    [SerializeField] private TextMeshProUGUI m_timerLabel;
    [SerializeField] private Image m_eventArtwork;
    private EventStateSetup m_currentEventStateSetup;
    // The teaser's timer as the screen was given it: the shared setup's timer is replaced by the
    // running event's once the event starts.
    private TimerSharedGameData m_teaserTimer;

    protected override void Awake()
    {
        base.Awake();
        // Registers the screen so it can be found through MonoBehaviourRegistry; OnDestroy removes
        // it when the registry still exists.
        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<EventPreviewUI>();
        }
    }

    public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);

        SetEventIconAndDescription();
    }

    public void SetEventIconAndDescription()
    {
        m_headerLabel.text = DIContainer.GetLocaService().Tr(m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_name");
        m_descriptionLabel.text = DIContainer.GetLocaService().Tr(m_currentEventStateSetup.m_EventBalanicng.LocaBaseId + "_teaserdesc");
        Sprite artwork = DIContainer.GetAssetProvider("AssetProvider" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId).GetObject("Event_" + m_currentEventStateSetup.m_EventBalanicng.AssetBaseId + "_Image") as Sprite;
        m_eventArtwork.sprite = artwork;

        UpdateTimer();
    }

    /// <summary>
    /// Shows only the largest non-zero unit. For example, 2 days 5 hours shows "2" with the plural
    /// day text, 0 days 1 hour shows "1" with the singular hour text, and 45 seconds shows "&lt;1"
    /// with the singular minute text. A finished timer closes the screen and stops rescheduling.
    /// </summary>
    void UpdateTimer()
    {
        TimerSharedGameData timerSharedGameData = m_teaserTimer;
        if (timerSharedGameData.IsFinished(DIContainer.Player.Inventory))
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
            return;
        }

        TimeSpan timeSpan = timerSharedGameData.TimeLeftTillFinished(DIContainer.Player.Inventory);

        if (timeSpan.Days > 0)
        {
            m_timerLabel.text = timeSpan.Days + " " + DIContainer.GetLocaService().Tr(timeSpan.Days == 1 ? "common_time_day_singular" : "common_time_day_plural");
        }
        else if (timeSpan.Hours > 0)
        {
            m_timerLabel.text = timeSpan.Hours + " " + DIContainer.GetLocaService().Tr(timeSpan.Hours == 1 ? "common_time_hour_singular" : "common_time_hour_plural");
        }
        else if (timeSpan.Minutes > 0)
        {
            m_timerLabel.text = timeSpan.Minutes + " " + DIContainer.GetLocaService().Tr(timeSpan.Minutes == 1 ? "common_time_minutes_singular" : "common_time_minutes_plural");
        }
        else
        {
            m_timerLabel.text = $"<1 {DIContainer.GetLocaService().Tr("common_time_minutes_singular")}";
        }

        // Refreshes every 60 s while days remain, otherwise every second. Invoke finds the method
        // by its string name, so renaming UpdateTimer breaks the refresh.
        Invoke("UpdateTimer", timeSpan.Days > 0 ? 60 : 1);
    }

    public EventPreviewUI SetEventStateSetup(EventStateSetup eventStateSetup)
    {
        m_currentEventStateSetup = eventStateSetup;
        m_teaserTimer = eventStateSetup.m_EventTimer;
        return this;
    }

    public void OnCloseClicked()
    {
        QuestLogUIElement qle = MonoBehaviourRegistry.Instance.GetMonoBehaviour<QuestLogUIElement>();
        if (qle != null)
        {
            qle.OnCloseWindow();
        }

        MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().RemoveUiState();
    }
}
