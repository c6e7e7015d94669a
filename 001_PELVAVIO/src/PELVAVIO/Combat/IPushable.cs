/*
 * Pushable object with a root transform and current speed that accepts forces, direction updates
 * and push animation triggers.
 */
using UnityEngine;

namespace PELVAVIO.Combat
{
	public interface IPushable
	{
	    Transform Root { get; }
	    Vector3 CurrentSpeed { get; }

	    void ApplyForce(Vector3 force);

        void UpdateForceDirection(Vector3 direction);

	    void TriggerPushAnimation(string trigger);
	}	
}
