using UnityEngine;
using PELVAVIO.Shared.vLatest.AnalyticsLogicAccess;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Analytics.Enums;
using PELVAVIO.Shared.vLatest.SharedDataObjects.Analytics;
using PELVAVIO.Client;

/// <summary>
/// This class has no members beyond an empty constructor.
/// </summary>
public class AnalyticsSystemFlurryiOSImpl
{
	public AnalyticsSystemFlurryiOSImpl()
	{
	}
}
