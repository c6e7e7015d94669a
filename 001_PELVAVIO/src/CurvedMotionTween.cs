using UnityEngine;

/// <summary>
/// The CurvedMotionTween extends the CHMotionTween tween. It offers a height motion for moving objects.
/// </summary>
public class CurvedMotionTween : CHMotionTween
{
    /// <summary>
    /// Maximal curve height in unscaled unity units.
    /// </summary>
    [Header("Curved Motion")]
    public float m_CurveHeight = 0;

    /// <summary>
    /// Animation curve for the values: [0 .. 1] for linear mapping: [0 .. max curve height]
    /// </summary>
    public AnimationCurve m_HeightMotionCurve = null;

    /// <summary>
    /// If true ignores every change in x and z axis. Useful for translating objects which are parents of a moving object. This parent should be translated
    /// equal to the motion tween but his height curve is not allowed to be active.
    /// </summary>
    public bool m_IgnoreNonYTranslations = false;

    /// <summary>
    /// If true the tween will calculate the height curve dynamically to adjust to the target translation's y position.
    /// </summary>
    public bool m_AdjustToEndYPosition = false;

    /// <summary>
    /// The target translation's y position. This property is only needed when needed when tweening a translation object for adjusting the curve.
    /// </summary>
    [HideInInspector]
    public float m_EndY = 0;

    /// <summary>
    /// Variable for the current passed time.
    /// </summary>
    /// Code is independent from the duration because of many issues with the CheckAndUpdatePassedTime function used in the CHMotionTween.
    private float m_passedTime = 0;

    /// <summary>
    /// Cache for the start's key y position.
    /// </summary>
    private float m_startKeyY = 0;

    /// <summary>
    /// Restarts the height curve from zero elapsed time, starting from the object's current y.
    /// </summary>
    public override void Play()
    {
        // The start y is read only after base.Play, in the space chosen by m_UseLocalPosition.
        base.Play();
        // Reset timer.
        m_passedTime = 0;
        // Cache start position.
        var tmpSourcePos = m_UseLocalPosition ? this.transform.localPosition : this.transform.position;
        m_startKeyY = tmpSourcePos.y;
    }

    protected override void Update()
    {
        // Captured before the update runs, so the frame on which playback ends still applies a
        // height.
        bool tmpWasPlaying = this.IsPlaying;

        // Only y is written below, so x and z keep whatever other code sets on them.
        if (m_IgnoreNonYTranslations)
        {
            // Ignore wrong translations.
            CheckAndUpdatePassedTime();
        }
        else
        {
            // Update position.
            base.Update();
        }

        //Stop calculation for unused tweens & stop at the end of the tween.
        if (!tmpWasPlaying || m_CurveHeight == 0)
        {
            // With m_CurveHeight at 0, the position is left exactly as the base update set it.
            return;
        }
        // Clamped so that overshooting frames evaluate the curve at its end and never past it.
        m_passedTime = Mathf.Min(m_passedTime + Time.deltaTime, m_KeyDuration);

        // Calculate y height for current elapsed duration
        float tmpValue = Mathf.Min(m_passedTime / m_KeyDuration, 1);

        // Example: duration 2 and 0.5 s passed give 0.25. With start y 0 and m_EndY 4, the
        // baseline is 1. A curve value of 0.5 at height 2 then puts y at 2.
        var tmpTargetPos = m_UseLocalPosition ? this.transform.localPosition : this.transform.position;

        //Calculate end position y component.
        float tmpEndY = m_AdjustToEndYPosition ? (m_EndY * tmpValue + m_startKeyY * (1 - tmpValue)) : LastPosition.y;

        // Calculate height curve.
        tmpTargetPos.y = m_HeightMotionCurve.Evaluate(tmpValue) * m_CurveHeight + tmpEndY;

        // Move node.
        if (m_UseLocalPosition)
        {
            // Only y differs from the position that was read.
            this.transform.localPosition = tmpTargetPos;
        }
        else
        {
            this.transform.position = tmpTargetPos;
        }
    }

    /// <summary>
    /// Returns a copy of the settings, including the height fields.
    /// </summary>
    public override MotionTweenSettings GetSettings()
    {
        return new CurvedMotionTweenSettings(this);
    }
}
