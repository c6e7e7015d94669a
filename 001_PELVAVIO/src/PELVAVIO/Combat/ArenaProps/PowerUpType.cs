/*
 * Power-up kinds: None is -1, DamageBoost to Bomb are 0 to 3, and ComboBoost is fixed at 999.
 */
namespace PELVAVIO.Combat.ArenaProps
{
	public enum PowerUpType
	{
        None = -1,
        DamageBoost,
        HealthBoost,
        SpeedBoost,
        Bomb,
        ComboBoost = 999
	}
}
