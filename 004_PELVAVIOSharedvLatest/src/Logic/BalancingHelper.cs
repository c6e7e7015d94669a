/*
 * Extension methods that search the lists served by IBalancingDataProvider for one record type at
 * a time, by progression type, level, points, fuse type, hatch type, category or hint type. Most
 * methods scan the provider's list linearly on each call. The flocker-progression, pig,
 * adventure-mission and hint lookups instead build a static two-level cache on their first call
 * and answer every later call from it, so each cache reflects whichever provider was passed first.
 * The weighted hatch-result draw uses one static Random, and AddInventoryItems merges several item
 * lists into one list registered on the BalancingDataService.
 */
using System;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces;

namespace PELVAVIO.Shared.vLatest.Logic
{
	public static class BalancingHelper
	{
		/// <summary>
		/// Returns the first record, in provider order, whose ProgressionType equals progressType
		/// exactly (ordinal, case-sensitive string ==) and whose Level equals level, or null when
		/// none matches.
		/// </summary>
		public static LevelProgressionBalancingData GetBalancingDataWithProgressTypeAndLevel(this IBalancingDataProvider<LevelProgressionBalancingData> balancing, string progressType, int level,
		                                                                                     ILogger logger)
		{
			LevelProgressionBalancingData result = null;
			IList<LevelProgressionBalancingData> dataList = balancing.GetBalancingDataList();
			foreach (LevelProgressionBalancingData levelProgressionBalancingData in dataList)
			{
				if (progressType == levelProgressionBalancingData.ProgressionType && levelProgressionBalancingData.Level == level)
				{
					result = levelProgressionBalancingData;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Does the same first-match scan on EvolutionState and RarityStars, but reports the
		/// outcome through the bool; result is null whenever false is returned.
		/// </summary>
		public static bool TryGetBalancingDataWithEvolutionStateAndRarity(this IBalancingDataProvider<EvolutionProgressionBalancingData> balancing, int evolutionState, int rarity,
		                                                                  ILogger logger, out EvolutionProgressionBalancingData result)
		{
			IList<EvolutionProgressionBalancingData> dataList = balancing.GetBalancingDataList();
			foreach (var evolutionProgressionBalancingData in dataList)
			{
				if (evolutionProgressionBalancingData.EvolutionState == evolutionState && evolutionProgressionBalancingData.RarityStars == rarity)
				{
					result = evolutionProgressionBalancingData;
					return true;
				}
			}
			result = null;
			return false;
		}
		
		/// <summary>
		/// Picks the record of progressType with the largest PointsForLevel not above points, which
		/// is the level already reached. Example: thresholds 0, 100, 200 and 300 with points 250
		/// give differences 250, 150 and 50, and 300 is skipped, so the 200 record wins. On equal
		/// thresholds the strict &lt; keeps the earlier record. Returns null when points lie below
		/// every threshold or the type is absent.
		/// </summary>
		public static LevelProgressionBalancingData GetBalancingDataWithProgressTypeAndPoints(this IBalancingDataProvider<LevelProgressionBalancingData> balancing, string progressType, float points)
		{
			float minDiff = float.MaxValue;
			LevelProgressionBalancingData result = null;
			IList<LevelProgressionBalancingData> dataList = balancing.GetBalancingDataList();
			foreach (LevelProgressionBalancingData levelProgressionBalancingData in dataList)
			{
				if (progressType == levelProgressionBalancingData.ProgressionType && points >= levelProgressionBalancingData.PointsForLevel &&
				    (points - levelProgressionBalancingData.PointsForLevel) < minDiff)
				{
					result = levelProgressionBalancingData;
					minDiff = (points - levelProgressionBalancingData.PointsForLevel);
				}
			}
			return result;
		}

		/// <summary>
		/// Collects every record whose FuseType equals fuseType, in provider order; the result is a
		/// new, possibly empty list, never null.
		/// </summary>
		public static List<FlockerFuseValuesBalancingData> GetBalancingDataListWithFuseType(this IBalancingDataProvider<FlockerFuseValuesBalancingData> balancing, string fuseType)
		{
			var result = new List<FlockerFuseValuesBalancingData>();
			IList<FlockerFuseValuesBalancingData> dataList = balancing.GetBalancingDataList();
			foreach (var fuseValueBalancingData in dataList)
			{
				if (fuseType == fuseValueBalancingData.FuseType)
					result.Add(fuseValueBalancingData);
			}
			return result;
		}
		
		/// <summary>
		/// Returns the first record matching both fuseType and level, or null.
		/// </summary>
		public static FlockerFuseValuesBalancingData GetBalancingDataWithFuseTypeAndLevel(this IBalancingDataProvider<FlockerFuseValuesBalancingData> balancing, string fuseType, int level)
		{
		    FlockerFuseValuesBalancingData result = null;
		    IList<FlockerFuseValuesBalancingData> dataList = balancing.GetBalancingDataList();
		    foreach (var fuseValueBalancingData in dataList)
		    {
		        if (fuseType == fuseValueBalancingData.FuseType && fuseValueBalancingData.Level == level)
		        {
		            result = fuseValueBalancingData;
		            break;
		        }
		    }
		    return result;
		}

		/// <summary>
		/// Returns all HatchResultBalancingData which has a specific HatchResultType string.
		/// </summary>
		/// <param name="balancing"></param>
		/// <param name="hatchResultType"></param>
		/// <returns></returns>
		public static List<HatchResultBalancingData> GetBalancingDataList(this IBalancingDataProvider<HatchResultBalancingData> balancing, string hatchResultType)
		{
			// FindAll builds a new list, so the provider's own list is not altered; a null source
			// yields null rather than an empty list.
			List<HatchResultBalancingData> datas = balancing.GetBalancingDataList();
			if (datas == null)
				return null;

			List<HatchResultBalancingData> filtered = datas.FindAll(c => c.HatchResultType == hatchResultType);
			return filtered;
		}

		/// <summary>
		/// Shared by every GetRandomHatchResultBalancingData call.
		/// </summary>
		private static readonly Random m_random = new Random();

		/// <summary>
		/// Generic function to chose an HatchResultLevelBalancingData accordingly to its probabilities.
		/// </summary>
		/// <param name="balancing"></param>
		/// <param name="filter"></param>
		/// <returns></returns>
		public static HatchResultLevelBalancingData GetRandomHatchResultBalancingData(this IBalancingDataProvider<HatchResultLevelBalancingData> balancing, string filter)
		{
			IList<HatchResultLevelBalancingData> datas = balancing.GetBalancingDataList();

			IList<HatchResultLevelBalancingData> filteredDatas = new List<HatchResultLevelBalancingData>();
			foreach (HatchResultLevelBalancingData data in datas)
			{
				if (data.HatchResultType == filter)
					filteredDatas.Add(data);
			}

			// Weights are summed only over the filtered records, so the draw below covers exactly
			// those. Example: probabilities 1 and 3 sum to 4; a draw of 2.5 minus 1 is 1.5, then
			// minus 3 is -1.5, so the second record is returned.
			float maxIndex = 0;
			foreach (HatchResultLevelBalancingData data in filteredDatas)
			{
				maxIndex += (float)data.Probability;
			}

			float random = (float) (m_random.NextDouble() * maxIndex);
			foreach (HatchResultLevelBalancingData data in filteredDatas)
			{
				random -= (float)data.Probability;
				// A draw of exactly 0 returns the first filtered record even when its weight is 0,
				// because 0 - 0 <= 0.
				if (random <= 0)
					return data;
			}

			// Reached when no record matches filter (total weight 0 and nothing to iterate), or
			// when float rounding leaves the remainder above zero after the last weight.
			return null;
		}

		/// <summary>
		/// Cache keyed by ProgressionType and then by NameId; it is assigned only once, on the
		/// first lookup.
		/// </summary>
		private static Dictionary<string, Dictionary<string, CombatValueProgressionBalancingData>> m_flockerProgressionBalancingDatas = null;

		/// <summary>
		/// Returns a FlockerProgressionBalancingData object by progressType and flockerName. Null if not found.
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="progressType"></param>
		/// <param name="name"></param>
		/// <param name="logger"></param>
		/// <returns></returns>
		public static CombatValueProgressionBalancingData GetBalancingDataOfProgressionTypeAndName(
			this IBalancingDataProvider<CombatValueProgressionBalancingData> provider, string progressType, string name, ILogger logger)
		{
			// The first call fills the cache from this provider, and later calls ignore the
			// provider's current list. When ProgressionType/NameId pairs repeat, the first record
			// wins. Keys keep their original case, so lookups here are case-sensitive.
			if (m_flockerProgressionBalancingDatas == null)
			{
				if (logger != null)
					logger.Log("[BalancingHelper] First access to FlockerProgressionBalancingData, caching all balancing entries.");

				m_flockerProgressionBalancingDatas = new Dictionary<string, Dictionary<string, CombatValueProgressionBalancingData>>();

				IList<CombatValueProgressionBalancingData> balancingDatas = provider.GetBalancingDataList();
				foreach (CombatValueProgressionBalancingData balancingData in balancingDatas)
				{
					if (!m_flockerProgressionBalancingDatas.ContainsKey(balancingData.ProgressionType))
					{
						m_flockerProgressionBalancingDatas.Add(balancingData.ProgressionType, new Dictionary<string, CombatValueProgressionBalancingData>());
					}

					if (!m_flockerProgressionBalancingDatas[balancingData.ProgressionType].ContainsKey(balancingData.NameId))
					{
						m_flockerProgressionBalancingDatas[balancingData.ProgressionType].Add(balancingData.NameId, balancingData);
					}
				}
			}

			// A missing type or name returns null instead of throwing KeyNotFoundException.
			if (!m_flockerProgressionBalancingDatas.ContainsKey(progressType) || !m_flockerProgressionBalancingDatas[progressType].ContainsKey(name))
				return null;

			return m_flockerProgressionBalancingDatas[progressType][name];
		}
		
		/// <summary>
		/// Returns a level depending of TeamPower and GameMode.
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="progressionType"></param>
		/// <param name="difficultyLevel">1 = Normal, 2 = Hard, 3 = Insane</param>
		/// <param name="teamPower">Sum of flocker team values</param>
		/// <returns></returns>
		public static int GetLevelByTeamPower(this IBalancingDataProvider<PigProgressionBalancingData> provider, string progressionType,
		                                      int difficultyLevel, float teamPower)
		{
			// Types are lower-cased on both sides, so matching ignores case. The result is the
			// PigLevel of the record whose team power for the chosen difficulty is the highest
			// value strictly below teamPower. Example: Normal powers 100, 200 and 300 at levels 1,
			// 2 and 3, with teamPower 250, give level 2.
			progressionType = progressionType.ToLower();
			int level = 1;
			float currentTeamPower = 0;
			var balancingDatas = provider.GetBalancingDataList();
			foreach (var balancingData in balancingDatas)
			{
				if(balancingData.Type.ToLower() != progressionType)
					continue;
				// A difficultyLevel other than 1, 2 or 3 leaves teampower at 0, which never beats
				// currentTeamPower, so the method returns the default 1. The same happens when no
				// record lies below teamPower.
				float teampower = 0;
				switch (difficultyLevel)
				{
					case 1:
						teampower = balancingData.PigTeamPowerNormal;
						break;
					case 2:
						teampower = balancingData.PigTeamPowerHard;
						break;
					case 3:
						teampower = balancingData.PigTeamPowerInsane;
						break;
				}
				// Equal powers keep the first record seen, because > is strict.
				if (teampower < teamPower && teampower > currentTeamPower)
				{
					currentTeamPower = teampower;
					level = balancingData.PigLevel;
				}
			}
			return level;
		}

		/// <summary>
		/// Cache keyed by the lower-cased Type and then by NameId as stored.
		/// </summary>
		private static Dictionary<string, Dictionary<string, PigProgressionBalancingData>> m_pigProgressionBalancingDatas = null;

		public static PigProgressionBalancingData GetBalancingDataOfTypeAndLevel(this IBalancingDataProvider<PigProgressionBalancingData> provider, string type, int level, ILogger logger)
		{
			// Built once on the first call, like the flocker-progression cache; for a repeated
			// NameId the first record is kept.
			if (m_pigProgressionBalancingDatas == null)
			{
				if (logger != null)
					logger.Log("[BalancingHelper] First access to PigProgressionBalancingData, caching all balancing entries.");

				m_pigProgressionBalancingDatas = new Dictionary<string, Dictionary<string, PigProgressionBalancingData>>();

				IList<PigProgressionBalancingData> balancingDatas = provider.GetBalancingDataList();
				foreach (PigProgressionBalancingData balancingData in balancingDatas)
				{
					string key = balancingData.Type.ToLower();
					if (!m_pigProgressionBalancingDatas.ContainsKey(key))
					{
						m_pigProgressionBalancingDatas.Add(key, new Dictionary<string, PigProgressionBalancingData>());
					}

					if (!m_pigProgressionBalancingDatas[key].ContainsKey(balancingData.NameId))
					{
						m_pigProgressionBalancingDatas[key].Add(balancingData.NameId, balancingData);
					}
				}
			}
			type = type.ToLower();
			// The key is the lower-case type, an underscore and the level with at least two
			// digits. Example: type "Story" with level 7 gives "story_07", and level 12 gives
			// "story_12". Only records whose NameId is exactly that string are found.
			string nameId = type + "_" + level.ToString("00");
			if (!m_pigProgressionBalancingDatas.ContainsKey(type) || !m_pigProgressionBalancingDatas[type].ContainsKey(nameId))
				return null;

			return m_pigProgressionBalancingDatas[type][nameId];
		}
		
		/// <summary>
		/// Same layout and build-once rule as the pig cache, applied to adventure-mission records.
		/// </summary>
		private static Dictionary<string, Dictionary<string, AdventureMissionProgressionBalancingData>> m_adventureProgressionBalancingDatas = null;

		public static AdventureMissionProgressionBalancingData GetBalancingDataOfTypeAndLevel(
			this IBalancingDataProvider<AdventureMissionProgressionBalancingData> provider, string type, int level, ILogger logger)
		{
			if (m_adventureProgressionBalancingDatas == null)
			{
				if (logger != null)
					logger.Log("[BalancingHelper] First access to AdventureMissionProgressionBalancingData, caching all balancing entries.");

				m_adventureProgressionBalancingDatas = new Dictionary<string, Dictionary<string, AdventureMissionProgressionBalancingData>>();

				IList<AdventureMissionProgressionBalancingData> balancingDatas = provider.GetBalancingDataList();
				foreach (AdventureMissionProgressionBalancingData balancingData in balancingDatas)
				{
					string key = balancingData.Type.ToLower();
					if (!m_adventureProgressionBalancingDatas.ContainsKey(key))
					{
						m_adventureProgressionBalancingDatas.Add(key, new Dictionary<string, AdventureMissionProgressionBalancingData>());
					}

					if (!m_adventureProgressionBalancingDatas[key].ContainsKey(balancingData.NameId))
					{
						m_adventureProgressionBalancingDatas[key].Add(balancingData.NameId, balancingData);
					}
				}
			}
			type = type.ToLower();
			// Uses the same key scheme as the pig lookup: type "A" with level 3 gives "a_03".
			string nameId = type + "_" + level.ToString("00");
			if (!m_adventureProgressionBalancingDatas.ContainsKey(type) || !m_adventureProgressionBalancingDatas[type].ContainsKey(nameId))
				return null;

			return m_adventureProgressionBalancingDatas[type][nameId];
		}

		/// <summary>
		/// Returns the balancing data with category and state.
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="category"></param>
		/// <param name="state"></param>
		/// <param name="logger"></param>
		/// <returns></returns>
		public static ShopBalancingData GetBalancingDataWithCategory(this IBalancingDataProvider<ShopBalancingData> provider, string category, string state = "",
		                                                             ILogger logger = null)
		{
			// Works on a copy, so removals never touch the provider's list. Iterating from the end
			// keeps the remaining indexes valid after each RemoveAt.
			var dataList = new List<ShopBalancingData>(provider.GetBalancingDataList());
			for (int i = dataList.Count - 1; i >= 0; i--)
			{
				// A record stays only if its Categories contain category and, when state is
				// non-empty, its ShopStateId passes EqualsIgnoreCase against state. An empty or
				// null state skips the state test.
				if (!dataList[i].Categories.Contains(category) || ((!string.IsNullOrEmpty(state)) && !dataList[i].ShopStateId.EqualsIgnoreCase(state)))
				{
					dataList.RemoveAt(i);
				}
			}

			if (dataList.Count <= 0)
			{
				if (logger != null)
					logger.Log(
						"[BalancingHelper] No shop found matching category '" + category + "'" +
						(string.IsNullOrEmpty(state) ? "" : " and state '" + state + "'") + ".");
				return null;
			}
			// With several matches, the first in provider order is returned.
			return dataList[0];
		}
		/// <summary>
		/// Filters a copy of the provider's list; the result is an empty list, never null, when
		/// nothing matches.
		/// </summary>
		public static List<ShopBalancingData> GetAllBalancingDatasWithCategory(this IBalancingDataProvider<ShopBalancingData> provider, string category,ILogger logger = null)
		{
			// Uses the same copy-and-remove pass but without the state test.
			var dataList = new List<ShopBalancingData>(provider.GetBalancingDataList());
			for (int i = dataList.Count - 1; i >= 0; i--)
			{
				if (!dataList[i].Categories.Contains(category) )
				{
					dataList.RemoveAt(i);
				}
			}

			if (dataList.Count <= 0 && logger != null)
			{
				logger.Log(
					"[BalancingHelper] No shop found matching category '" + category + "'.");
			}
			return dataList;
		}

		/// <summary>
		/// Records grouped by HintType; the map is filled once, on the first call.
		/// </summary>
		private static Dictionary<HintType, List<HintBalancingData>> m_hintBalancingDatas = null;
		public static List<HintBalancingData> GetBalancingDatasOfType(this IBalancingDataProvider<HintBalancingData> provider, HintType type, ILogger logger)
		{
			if (m_hintBalancingDatas == null)
			{
				if (logger != null)
					logger.Log("[BalancingHelper] First access to HintBalancingData, caching all balancing entries.");

				m_hintBalancingDatas = new Dictionary<HintType, List<HintBalancingData>>();

				IList<HintBalancingData> balancingDatas = provider.GetBalancingDataList();
				foreach (HintBalancingData balancingData in balancingDatas)
				{
					if (!m_hintBalancingDatas.ContainsKey(balancingData.Type))
					{
						m_hintBalancingDatas.Add(balancingData.Type, new List<HintBalancingData>());
					}

					// Contains uses the record type's equality, so a record already in its type's
					// list is not added twice.
					if (!m_hintBalancingDatas[balancingData.Type].Contains(balancingData))
					{
						m_hintBalancingDatas[balancingData.Type].Add(balancingData);
					}
				}
			}
			// A type with no records returns null, not an empty list. Otherwise the cached list
			// itself is returned, so changes a caller makes to it remain for later calls.
			if (!m_hintBalancingDatas.ContainsKey(type))
				return null;

			return m_hintBalancingDatas[type];
		}

		/// <summary>
		/// Items are looked up through IInventoryItemBalancingData, which no balancing container
		/// holds (002 writes no list of an interface): its records are those of the item types.
		/// </summary>
		public static BalancingDataService AddInventoryItems(this BalancingDataService balancing)
		{
			// Records are appended in this order, so the merged list starts with basic items and
			// ends with NPC items. The result of SetBalancingDataList is returned so calls can be
			// chained.
			var items = new List<IInventoryItemBalancingData>();
			items.AddRange(balancing.GetBalancingDataProvider<BasicItemBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<ContainerItemBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<FlockerBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<FlockerPartItemBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<QuestItemBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<NonStackableItemBalancingData>().GetBalancingDataList());
			items.AddRange(balancing.GetBalancingDataProvider<NpcItemBalancingData>().GetBalancingDataList());
			return balancing.SetBalancingDataList(items);
		}
	}
}
