/*
 * Counts down to a shared game timer's finish time and writes the remaining time into a text label
 * once per second, then calls a callback when the time has passed. StartCountDown stores its
 * arguments so that the countdown can be restarted later. If the object is inactive at that point,
 * or is disabled while counting, OnEnable starts it again. Each tick is a fresh coroutine, so the
 * finish time is read again every second.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class TimerDisplay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_textLabel;

    private Coroutine m_currentCountDownCoroutine;

    public void StartCountDown(PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData startTimer, TimerDisplayMode timerDisplayMode, Action callback)
    {
        // Stops any running countdown so that only one coroutine updates the label.
        if (m_currentCountDownCoroutine != null)
        {
            this.StopCoroutine(m_currentCountDownCoroutine);
        }

        // Kept so that OnEnable can restart the countdown with the same arguments.
        m_startTimer = startTimer;
        m_timerDisplayMode = timerDisplayMode;
        m_callback = callback;
        if (gameObject.activeInHierarchy)
        {
            m_currentCountDownCoroutine = this.StartCoroutine(this.ContinueCountdown(startTimer, timerDisplayMode, callback));
        }
        else
        {
            m_scheduleStartCountdown = true;
        }
    }


    private PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData m_startTimer;
    private TimerDisplayMode m_timerDisplayMode;
    private Action m_callback;
    private bool m_scheduleStartCountdown;

    /// <summary>
    /// Unity stops coroutines when the GameObject is deactivated; this resumes the stored
    /// countdown.
    /// </summary>
    private void OnEnable()
    {
        if(m_scheduleStartCountdown)
        {
            m_scheduleStartCountdown = false;
            m_currentCountDownCoroutine = this.StartCoroutine(this.ContinueCountdown(m_startTimer, m_timerDisplayMode, m_callback));
        }
    }

    private void OnDisable()
    {
        // The coroutine has already been stopped by deactivation, so the handle is dropped and a
        // restart is scheduled.
        if (m_currentCountDownCoroutine != null)
        {
            m_currentCountDownCoroutine = null;
            m_scheduleStartCountdown = true;
        }
    }

    private IEnumerator ContinueCountdown(PELVAVIO.Shared.vLatest.SharedGameData.TimerSharedGameData startTimer, TimerDisplayMode timerDisplayMode, Action callback)
    {
        // Polls every half second until the timer data is trusted; nothing is shown until then.
        while (!startTimer.IsTrusted)
        {
            yield return new WaitForSeconds(0.5f);
        }

        // Without a player there is no inventory to resolve the finish time, so it retries one
        // second later in a new coroutine.
        if (DIContainer.Player == null)
        {
            yield return new WaitForSeconds(1.0f);
            m_currentCountDownCoroutine = this.StartCoroutine(this.ContinueCountdown(startTimer, timerDisplayMode, callback));
            yield break;
        }

        // The finish time is resolved against the player's inventory on every tick.
        var targetTime = startTimer.GetFinishDateTime(DIContainer.Player.Inventory);
        switch (timerDisplayMode)
        {
            case TimerDisplayMode.Detailed:
                {
                    m_textLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatStandard(DIContainer.TimingService.TimeLeftUntil(targetTime), true);
                    break;
                }

            case TimerDisplayMode.ShortWithoutSeconds:
                {
                    m_textLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatOneMinuteMinimum(DIContainer.TimingService.TimeLeftUntil(targetTime), true);
                    break;
                }

            case TimerDisplayMode.ShortWithoutSecondsAbrevation:
                {
                    m_textLabel.text = DIContainer.NumberFormatProvider.GetDurationFormatShort(DIContainer.TimingService.TimeLeftUntil(targetTime));
                    break;
                }

            default:
                {
                    // An unknown mode throws, which ends the coroutine without a callback.
                    throw new ArgumentOutOfRangeException("timerDisplayMode");
                }
        }

        // The label shows the value computed before this wait, so it lags by up to a second.
        yield return new WaitForSeconds(1.0f);

        // Once the target has passed, the handle is cleared before the callback so a callback that
        // starts a new countdown does not stop itself; otherwise the next tick starts as a new
        // coroutine.
        if (DIContainer.TimingService.IsAfter(targetTime))
        {
            m_currentCountDownCoroutine = null;
            callback();
        }
        else
        {
            m_currentCountDownCoroutine = this.StartCoroutine(this.ContinueCountdown(startTimer, timerDisplayMode, callback));
        }
    }
}
