/*
 * Lists the events that can trigger a behaviour, such as attacks, hits, KOs, turns and collisions.
 * None is not first, so the zero default is Attack.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum BehaviourTriggers
	{
		Attack,
		AttackFinished,
		GetHit,
		GetCriticalHit,
		DealHit,
		DealCriticalHit,
		GetFrontImpact,
		GetBackImpact,
		KO,
		KOTumble,
		OtherKO,
		CombatStart,
		PigTurn,
		PropCollision,
		PigCollision,
		SpectatorCollision,
		Fusion,
		DealAnyHit,
		GetAnyHit,
		OnExecute,
		OnAdd,
		EndOfTurn,
		WhileTerminating,
		BeginningOfTurn,
		ApplicationTimerTick,
		OnDeflected,
		EnemyTurnStart,
		None,
		FLOCKER_FOCUSED,
		MAIN,
		OPPONENT,
		FLOCKER_TURN
	}
}
