/// <summary>
/// Start is 0; values follow declaration order, so inserting a member renumbers those after it.
/// </summary>
public enum VFXTrigger
{
    Start, //everytime the animation begins
    Impact, //if the animation is printed OR the animation hits PROP
    CharacterImpact,    //if the animation hits an flocker
    FirstImpact, // if the animation hits any target
    MovementStarted, //begins the movement
    DuringMovement, //parameters of the effect going to be absolute(e.g. number modifications) or relative(e.g. 4 = 4times dmg)
    MovementFinished, //stops the movement
    Finish, //finish the anim
    LastingEffect, //unused
    WhileTargetInfluenced, //unused
    Special,
    FirstCollision,
    AdditionalAnimation,
    KO,
    FirstKO
}
