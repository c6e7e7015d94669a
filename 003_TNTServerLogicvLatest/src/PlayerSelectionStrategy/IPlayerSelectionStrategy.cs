
namespace TNTServerLogic.vLatest.PlayerSelectionStrategy
{
	/// <summary>
	/// Pluggable rule for choosing players between connected clients. It returns nothing, so any
	/// result must be written through the passed parameters.
	/// </summary>
	public interface IPlayerSelectionStrategy
	{
		/// <summary>
		/// Here, you can implement a generic handler to manage a selection strategy between two or more clients.
		/// </summary>
		void EvaluateSelectionStrategy(EvaluateSelectionStrategyParams parameters);
	}
}
