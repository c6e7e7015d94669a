/*
 * Front and Back attack directions, with None as the zero default.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	public enum AttackDirectionType
	{
	    None = 0,
        Front = 1,
        Back = 2
	}
}
