/*
 * Declares an empty class whose only member is a parameterless constructor that does nothing.
 */
using UnityEngine;
using PELVAVIO.Client;

public class AnalyticsSystemFlurryiOSImpl
{
	public AnalyticsSystemFlurryiOSImpl()
	{
	}
}
