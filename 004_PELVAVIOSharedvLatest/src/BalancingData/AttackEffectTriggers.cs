/*
 * Lists when an attack effect fires. Always is 0 and the default, followed by impact and hit
 * cases, use phases, Never and power-up cases.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum AttackEffectTriggers
	{
		Always,
		//combat Specific
		ImpactEnemy,
		ImpactPig,
		ImpactPigCritical,
		ImpactFlocker,
		ImpactPVP,
		ImpactProp,
		ImpactPlayer,
		ImpactSpectator,
		ImpactSpectatorPig,
		ImpactSpectatorFlocker,
		PigKO,
		AffectSelf,
		AffectTarget,
		FirstEnemyHit,
		PositionReached,
		StartUse,
		FinishUse,
		Collision,
		AfterExplosion,
		Never,
		CollectPowerUp,
		AffectPowerUp,

	}
}
