/// <summary>
/// Chooses whether a force controller applies a single impulse or a continuous force.
/// </summary>
public enum ForceControllerMode
{
    Impulse,
    ContinuousForce
}
