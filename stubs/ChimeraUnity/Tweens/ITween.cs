// Stands in for the maker's library (Chimera): the tween interface, moved here from 001 (src/ITween.cs) because the library's tweens implement it.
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
