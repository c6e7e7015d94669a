/*
 * Serializable snapshot of a CurvedMotionTween's height-curve fields, layered on the base motion
 * settings. The constructor copies from a tween, and SetTweenSettings applies the base part first
 * and the curve fields second. Both directions build a new AnimationCurve from the keys, so the
 * snapshot and the tween never share one curve object.
 */
using System;
using UnityEngine;

[Serializable]
public class CurvedMotionTweenSettings : MotionTweenSettings
{
    public CurvedMotionTweenSettings() : base() { }

    public CurvedMotionTweenSettings(CurvedMotionTween tween) : base(tween)
    {
        this.m_CurveHeight = tween.m_CurveHeight;
        // Requires the tween's height curve to be assigned; reading keys from a null curve throws.
        this.m_HeightMotionCurve = new AnimationCurve(tween.m_HeightMotionCurve.keys);
        this.m_IgnoreNonYTranslations = tween.m_IgnoreNonYTranslations;
        this.m_AdjustToEndYPosition = tween.m_AdjustToEndYPosition;
        this.m_EndY = tween.m_EndY;
    }

    public override void SetTweenSettings(CHMotionTween tween)
    {
        base.SetTweenSettings(tween);

        CurvedMotionTween tmpTween = tween as CurvedMotionTween;
        // A tween of another type still gets the base settings; only the curve fields are skipped.
        if (tmpTween == null)
        {
            return;
        }

        tmpTween.m_CurveHeight = this.m_CurveHeight;
        tmpTween.m_HeightMotionCurve = new AnimationCurve(this.m_HeightMotionCurve.keys);
        tmpTween.m_IgnoreNonYTranslations = this.m_IgnoreNonYTranslations;
        tmpTween.m_AdjustToEndYPosition = this.m_AdjustToEndYPosition;
        tmpTween.m_EndY = this.m_EndY;
    }

    public float m_CurveHeight = 0;
    public AnimationCurve m_HeightMotionCurve = null;
    public bool m_IgnoreNonYTranslations = false;
    public bool m_AdjustToEndYPosition = false;
    public float m_EndY = 0;
}
