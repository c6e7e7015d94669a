/// <summary>
/// Names what a spawn creates: nothing, a pig, a flocker, a prop, or an animation.
/// </summary>
enum SpawnType
{
    None,
    Pig,
    Flocker,
    Prop,
    Animation
}
