/*
 * Session slot kinds; Random is 0 and the default.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum SessionSlotTypes
	{
		Random, 
		Event,
		Campaign,
		Adventure,
	}
}
