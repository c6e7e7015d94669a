/*
 * Defines the forced movement target (a point or a line) and type (pull or push).
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	public enum ForcedMovementTarget
	{
	    Point,
	    Line
	}

	public enum ForcedMovementType
	{
	    Pull,
	    Push
	}
}
