using UnityEngine;

/// <summary>
/// Sets Time.timeScale each frame: 0 while paused, else m_GlobalTimeScale times the slow motion
/// factor. The factor is m_SlowMotionFactor while slow motion is on, else 1; an animator that
/// has a "SlowMotionFactor" above 0 overrides it (its slow motion states drive it). Registers itself in
/// the MonoBehaviourRegistry.
/// </summary>
public class TimeScaleMgr : MonoBehaviour
{
    public Animator m_TimeScaleAnimator;

    public float m_GlobalTimeScale = 1f;

    [SerializeField]
    private float m_SlowMotionFactor = 0.2f;

    private bool m_paused;
    private bool m_slowMotion;
    private float m_slowMotionTimeLeft;

    /// <summary>
    /// Set when slow motion started this turn; the combat clears it for the next turn.
    /// </summary>
    public bool SlowMotionActiveThisTurn { get; set; }

    protected void Awake()
    {
        if (MonoBehaviourRegistry.Instance != null)
        {
            MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
        }
    }

    protected void OnDestroy()
    {
        if (MonoBehaviourRegistry.Instance != null && MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>() == this)
        {
            MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<TimeScaleMgr>();
        }
        Time.timeScale = 1f;
    }

    protected void OnDisable()
    {
        Time.timeScale = 1f;
    }

    public void SetPause(bool pause)
    {
        m_paused = pause;
        ApplyTimeScale();
    }

    /// <summary>
    /// Slow motion for the given seconds of unscaled time.
    /// </summary>
    public void SetSlowMotionForDuration(float duration)
    {
        SlowMotionActiveThisTurn = true;
        m_slowMotionTimeLeft = duration;
        SetSlowMotion(true);
    }

    /// <summary>
    /// Slow motion of the scout flight, on until it is switched off.
    /// </summary>
    public void ScoutSetSlowMotion(bool slowMotion)
    {
        m_slowMotionTimeLeft = 0f;
        SetSlowMotion(slowMotion);
    }

    protected void Update()
    {
        if (m_slowMotionTimeLeft > 0f)
        {
            m_slowMotionTimeLeft -= Time.unscaledDeltaTime;
            if (m_slowMotionTimeLeft <= 0f)
            {
                SetSlowMotion(false);
            }
        }
        ApplyTimeScale();
    }

    private void SetSlowMotion(bool slowMotion)
    {
        m_slowMotion = slowMotion;
        if (m_TimeScaleAnimator != null)
        {
            m_TimeScaleAnimator.SetBool("SlowMotion", slowMotion);
            m_TimeScaleAnimator.SetFloat("SlowMotionFactor", slowMotion ? m_SlowMotionFactor : 1f);
        }
        ApplyTimeScale();
    }

    private void ApplyTimeScale()
    {
        if (!enabled)
        {
            return;
        }

        if (m_paused)
        {
            Time.timeScale = 0f;
            return;
        }

        float slowMotionFactor = m_slowMotion ? m_SlowMotionFactor : 1f;
        if (m_TimeScaleAnimator != null && m_TimeScaleAnimator.GetFloat("SlowMotionFactor") > 0f)
        {
            slowMotionFactor = m_TimeScaleAnimator.GetFloat("SlowMotionFactor");
        }
        Time.timeScale = m_GlobalTimeScale * slowMotionFactor;
    }
}
