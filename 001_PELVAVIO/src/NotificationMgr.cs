using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;

/// <summary>
/// Decides which local notifications the game announces: the client config names the enabled
/// ones. Once initialised, timers handed in (e.g. the premium gacha's) are kept with the time
/// their notification is due. Registers itself in the MonoBehaviourRegistry.
/// </summary>
public class NotificationMgr : MonoBehaviour
{
    public const string PremiumGachaNotification = "premium_gacha";

    private readonly List<string> m_enabledNotifications = new List<string>();
    private readonly Dictionary<string, DateTime> m_dueNotifications = new Dictionary<string, DateTime>();

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// The notifications announced and when, by notification name.
    /// </summary>
    public IDictionary<string, DateTime> DueNotifications
    {
        get { return m_dueNotifications; }
    }

    protected void Awake()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }
    }

    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<NotificationMgr>() == this)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<NotificationMgr>();
        }
    }

    /// <summary>
    /// Takes the enabled notifications from the client config; false when it enables none.
    /// </summary>
    public bool SetupNotificationsFromBalaning(ClientConfigBalancingData clientConfig)
    {
        m_enabledNotifications.Clear();
        if (clientConfig != null && clientConfig.EnabledNotfications != null)
        {
            m_enabledNotifications.AddRange(clientConfig.EnabledNotfications);
        }
        return m_enabledNotifications.Count > 0;
    }

    public void Init()
    {
        IsInitialized = true;
    }

    /// <summary>
    /// Announces the premium gacha for when the timer has run out, if that notification is
    /// enabled.
    /// </summary>
    public void SetPremiumGachaTimer(TimerSharedGameData timer)
    {
        if (!IsInitialized || timer == null || !m_enabledNotifications.Contains(PremiumGachaNotification))
        {
            return;
        }
        m_dueNotifications[PremiumGachaNotification] = timer.StartTime.AddSeconds(timer.DurationInSeconds);
    }
}
