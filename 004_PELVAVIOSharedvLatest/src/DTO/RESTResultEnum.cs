namespace PELVAVIO.Shared.vLatest.DTO
{
	/// <summary>
	/// Stored as a byte with fixed numbers, so existing codes must keep their values.
	/// </summary>
	public enum RESTResultEnum : byte
	{
		Unknown = 0,
		Success = 1,
		TokenExpired = 2,
		ForcedUpdate = 3,
		DataNotFound = 4,
		DatabaseError = 5,
		HatchStorageError = 6,
		TooManyRequests = 7,
        Maintenance = 8,
		AssetReloadRequired = 9,
		MissingArgument = 10,
		SemanticError = 11,
		// Set by the client when no response arrived; never sent.
		ConnectionError = 12,
    }
}
