/*
 * Exposes a collider radius as a float.
 */
namespace PELVAVIO.Combat
{
	public interface ICollidable
	{
	    float GetColliderRadius();
	}
}
