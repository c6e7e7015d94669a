/*
 * Campaign template kinds; None is 0, then Story and Event.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum CampaignTemplateType
	{
		None,
		Story,
		Event
	}
}
