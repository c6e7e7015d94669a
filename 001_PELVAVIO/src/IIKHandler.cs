/// <summary>
/// Interface for an handler which manages the weight of inverse kinematics of an hero.
/// </summary>
public interface IIKHandler
{
    /// <summary>
    /// Sets the weight without a fade; locking defaults to 0 here as well.
    /// </summary>
    void SetWeight(float weight, int locking = 0);

    /// <summary>
    /// Fades the weight from the current weight to the given weight.
    /// </summary>
    /// <param name="time">Fading duration</param>
    /// <param name="weight">target weight</param>
    /// <param name="force">Forces the fading. A forced fading cannot be blocked by a non
    /// forced fading.</param>
    void SetWeight(float weight, float time, bool force, int locking = 0);
}
