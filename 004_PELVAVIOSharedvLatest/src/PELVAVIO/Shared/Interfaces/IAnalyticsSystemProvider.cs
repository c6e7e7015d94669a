/*
 * Hands out an analytics system for a given player identifier.
 */
using Chimera.Library.Components.Interfaces;

namespace PELVAVIO.Shared.Interfaces
{
	public interface IAnalyticsSystemProvider
	{
		IAnalyticsSystem GetAnalyticsSystem(string playerCytavikId);
	}
}
