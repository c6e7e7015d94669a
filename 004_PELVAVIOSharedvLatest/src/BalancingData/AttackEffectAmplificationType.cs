/*
 * Lists how an attack effect value is amplified, with None as 0.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum AttackEffectAmplificationType
	{
		None,
		Add,
		Subtract,
		Multiply,
		Divide,
		SplitSum
	}
}
