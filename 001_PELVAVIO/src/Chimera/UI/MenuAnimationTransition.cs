/*
 * Gives the direction of a menu's animated transition, or None for no animation.
 */
namespace Chimera.UI
{
    public enum MenuAnimationTransition
    {
        None,
        Forward,
        Backward
    }
}
