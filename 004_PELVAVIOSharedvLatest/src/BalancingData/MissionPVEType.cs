namespace PELVAVIO.Shared.vLatest.BalancingData
{
	/// <summary>
	/// The camp an adventure mission belongs to; it picks the duet token the finish may pay.
	/// </summary>
	public enum MissionPVEType
	{
		CampA,
		CampB,
	}
}
