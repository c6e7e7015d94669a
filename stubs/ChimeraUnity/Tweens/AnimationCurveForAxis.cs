// Stands in for the maker's library (Chimera): a tween curve that applies to one axis only.
using System;
using UnityEngine;

/// <summary>
/// For its axis the curve replaces the tween's m_AnimationCurve: it maps the time progress
/// (0..1) to the progress along that axis.
/// </summary>
[Serializable]
public class AnimationCurveForAxis
{
    public enum Axis
    {
        X,
        Y,
        Z
    }

    public Axis m_Axis;
    public AnimationCurve m_AnimationCurve;
}
