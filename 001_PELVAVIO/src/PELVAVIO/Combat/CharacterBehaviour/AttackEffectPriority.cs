/*
 * Lists attack effect kinds. No values are set by hand, so they count up from 0 for
 * SetMovementBehaviour to 24 for Empty. Reordering or inserting members therefore changes each
 * stored number.
 */
namespace PELVAVIO.Combat.CharacterBehaviour
{
	public enum AttackEffectPriority
	{
	    SetMovementBehaviour,
	    IncreaseComboHits,
	    DamageDefault,
	    DamageWithoutPigPush,
	    DamageWithoutPush,
	    DamageAndExaust,
	    DamageSelf,
	    DamageOverDuration,
	    HealWhenEnemyIsHit,
	    DestroyEnvironmentObjects,
	    CreateBattlefieldProp,
	    CreateBattlefieldPropAtTarget,
	    AlterPigFacing,
	    MovePigsTowards,
	    MovePigsTowardsHit,
	    IncreaseTurnCounter,
	    AddComboHit,
	    IncreaseComboDamageMultiplier,
	    ReduceArenaPropCounter,
	    Bounce,
	    SpawnArenaProp,
	    SpawnArenaPropAtTarget,
	    SpawnArenaPropInFront,
	    SpawnArenaPropSurrounding,
	    Empty
	}
}
