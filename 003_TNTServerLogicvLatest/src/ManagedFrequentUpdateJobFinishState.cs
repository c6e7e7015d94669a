namespace TNTServerLogic.vLatest
{
	/// <summary>
	/// Outcome of one run of a frequent update job. Values are explicit, so NotExecuted stays zero
	/// and is the default of an unset field; renumbering changes any stored or sent integer.
	/// </summary>
	public enum ManagedFrequentUpdateJobFinishState
	{
		/// <summary>
		/// Not Executed
		/// This probably means that there are no data packages in the queue, or it isn't reachable for any other reason.
		/// </summary>
		NotExecuted = 0,
		/// <summary>
		/// Will be called if the job was finished and applied.
		/// </summary>
		FinishedApplied = 1,
		/// <summary>
		/// Will be called if the job was finished but continously failed, setting it on CooldownRunning State.
		/// </summary>
		FinishedCooldownRunning = 2,
		/// <summary>
		/// Will be called if the job was finished and skipped due to other mechanics.
		/// </summary>
		FinishedSkipped = 3,
		/// <summary>
		/// Will be called if the job was finished but failed.
		/// </summary>
		FinishedFailed = 4
	}
}
