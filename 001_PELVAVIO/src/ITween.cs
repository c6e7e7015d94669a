using UnityEngine;

/// <summary>
/// Interface for a tween class. Every tween should have at least a duration and a progress in the tween.
/// </summary>
public interface ITween
{
    /// <summary>
    /// Both values are read-only through this interface.
    /// </summary>
    float Duration { get; }
    float ProgressInTime { get; }
}
