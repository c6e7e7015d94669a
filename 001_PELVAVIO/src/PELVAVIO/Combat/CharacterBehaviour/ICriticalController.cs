/*
 * Critical-hit decision from attacker, target, attack behaviour and hit vector, plus an Init step.
 */
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public interface ICriticalController
	{
	    void Init();

	    bool IsCritical(BaseCharacterController attacker, BaseCharacterController target, ICombatBehaviour attack, Vector3 hitVector);
	}
}
