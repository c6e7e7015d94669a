/*
 * Builds FlockerSharedGameData for a player's roster. The first two overloads create a fresh data
 * object and set its Level (and IsNew in the second). They then look up the level's progression
 * record by the flocker class's ProgressionType and copy its PointsForLevel into Value. Finally
 * they take UniqueId from playerData.NextFreeUniqueId and advance that counter. The third overload
 * only wraps an existing data object.
 */
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;

namespace PELVAVIO.Shared.vLatest.Logic
{
	/// <summary>
	/// Provides methods to create a new bird for the players roster.
	/// </summary>
	public class FlockerFactory
	{
		/// <summary>
		/// Creates a flocker with def
		/// </summary>
		/// <param name="hrbd"></param>
		/// <param name="hrlbd"></param>
		/// <param name="birdClassBalancing"></param>
		/// <param name="levelProgressionBalancing"></param>
		/// <param name="playerData"></param>
		/// <param name="logger"></param>
		/// <returns></returns>
		public static FlockerSharedGameData CreateBird(HatchResultBalancingData hrbd, HatchResultLevelBalancingData hrlbd, 
		                                               IBalancingDataProvider<FlockerBalancingData> birdClassBalancing,
		                                               IBalancingDataProvider<LevelProgressionBalancingData> levelProgressionBalancing, 
		                                               PlayerSharedDataObject playerData, ILogger logger)
		{
			var data = new FlockerSharedDataObject();
			// The nested initializer sets Level on the Data object the constructor holds. This
			// must happen before the lookup below, which reads bird.Data.Level.
			var bird = new FlockerSharedGameData(birdClassBalancing.GetBalancingData(hrbd.BirdClass), data)
			{
				Data = {Level = hrlbd.Level}
			};

			LevelProgressionBalancingData balancing = levelProgressionBalancing.GetBalancingDataWithProgressTypeAndLevel(bird.BalancingData.ProgressionType, bird.Data.Level, logger);
			bird.Data.Value = balancing.PointsForLevel;
			// Each call consumes one id: a counter at 41 gives this bird 41 and leaves 42.
			bird.Data.UniqueId = playerData.NextFreeUniqueId;
			playerData.NextFreeUniqueId += 1;

			return bird;
		}
		
		public static FlockerSharedGameData CreateBird(string birdID, int level, bool markAsNew, IBalancingDataProvider<FlockerBalancingData> birdClassBalancing,
		                                               IBalancingDataProvider<LevelProgressionBalancingData> levelProgressionBalancing, 
		                                               PlayerSharedDataObject playerData, ILogger logger)
		{
			var data = new FlockerSharedDataObject();
			var bird = new FlockerSharedGameData(birdClassBalancing.GetBalancingData(birdID), data)
			{
				Data = {Level = level, IsNew = markAsNew}
			};
			
			LevelProgressionBalancingData balancing = levelProgressionBalancing.GetBalancingDataWithProgressTypeAndLevel(bird.BalancingData.ProgressionType, bird.Data.Level, logger);
			bird.Data.Value = balancing.PointsForLevel;
			bird.Data.UniqueId = playerData.NextFreeUniqueId;
			playerData.NextFreeUniqueId += 1;

			return bird;
		}
		
		public static FlockerSharedGameData CreateBird(FlockerSharedDataObject bpdo, IBalancingDataProvider<FlockerBalancingData> birdClassBalancing)
		{
			var bird = new FlockerSharedGameData(bpdo, birdClassBalancing);
			return bird;
		}
	}
}
