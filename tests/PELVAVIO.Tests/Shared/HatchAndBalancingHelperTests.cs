/*
 * Exercises balancing lookups by type and level, GachaHatch drawing from one egg type's hatch
 * results, and FlockerFactory handing out ids from the player's counter. The constructor fills one
 * balancing service and makes a new error log. xUnit runs it again for each test, so every test
 * starts with an empty error count.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class HatchAndBalancingHelperTests
    {
        /// <summary>
        /// The error log behind m_logger; tests count the errors it gathers.
        /// </summary>
        private readonly ErrorLog m_log;
        private readonly ILogger m_logger;
        private readonly BalancingDataService m_balancing = new BalancingDataService();

        public HatchAndBalancingHelperTests()
        {
            m_logger = ErrorLog.Create(out m_log);
            // Sets two egg_red hatch results that differ in their third argument (0 for
            // hatch_red_never, 5 for hatch_red) and one for egg_blue. It adds two egg_red level
            // entries with probability 0 at level 1 and 2 at level 3. It also adds bird_red with
            // progression flocker, whose steps cost 40 points at level 2 and 90 at level 3.
            m_balancing
                .SetBalancingDataList(new List<HatchResultBalancingData>
                {
                    new HatchResultBalancingData("hatch_red_never", "egg_red", 0, "bird_red", 0, 0),
                    new HatchResultBalancingData("hatch_red", "egg_red", 5, "bird_red", 0, 0),
                    new HatchResultBalancingData("hatch_blue", "egg_blue", 5, "bird_blue", 0, 0)
                })
                .SetBalancingDataList(new List<HatchResultLevelBalancingData>
                {
                    new HatchResultLevelBalancingData { NameId = "level_1", HatchResultType = "egg_red", Level = 1, Probability = 0 },
                    new HatchResultLevelBalancingData { NameId = "level_3", HatchResultType = "egg_red", Level = 3, Probability = 2 }
                })
                .SetBalancingDataList(new List<FlockerBalancingData> { new FlockerBalancingData { NameId = "bird_red", ProgressionType = "flocker" } })
                .SetBalancingDataList(new List<LevelProgressionBalancingData>
                {
                    new LevelProgressionBalancingData { NameId = "flocker_2", ProgressionType = "flocker", Level = 2, PointsForLevel = 40 },
                    new LevelProgressionBalancingData { NameId = "flocker_3", ProgressionType = "flocker", Level = 3, PointsForLevel = 90 }
                });
        }

        [Fact]
        public void LookupsFilterByTypeAndLevel()
        {
            // Filtering by egg_red returns both red results in the order they were set and leaves
            // hatch_blue out.
            Assert.Equal(new[] { "hatch_red_never", "hatch_red" }, m_balancing.GetBalancingDataProvider<HatchResultBalancingData>().GetBalancingDataList("egg_red").ConvertAll(h => h.NameId));
            Assert.Equal(90, m_balancing.GetBalancingDataProvider<LevelProgressionBalancingData>().GetBalancingDataWithProgressTypeAndLevel("flocker", 3, m_logger).PointsForLevel);
            // An unknown progression type gives null rather than an entry.
            Assert.Null(m_balancing.GetBalancingDataProvider<LevelProgressionBalancingData>().GetBalancingDataWithProgressTypeAndLevel("pig", 3, m_logger));
            // Level 3 is expected, the only egg_red level entry with a nonzero probability.
            Assert.Equal(3, m_balancing.GetBalancingDataProvider<HatchResultLevelBalancingData>().GetRandomHatchResultBalancingData("egg_red").Level);
            // An egg type without level entries gives null.
            Assert.Null(m_balancing.GetBalancingDataProvider<HatchResultLevelBalancingData>().GetRandomHatchResultBalancingData("egg_gold"));
        }

        [Fact]
        public void GachaHatchesOnlyFromItsPool()
        {
            GachaHatch hatch = new GachaHatch("egg_red", m_balancing.GetBalancingDataProvider<HatchResultBalancingData>(), m_logger);

            Assert.True(hatch.IsHatchValid());
            // Of the two egg_red results, the draw is expected to be hatch_red and not the one set
            // up with 0.
            Assert.Equal("hatch_red", hatch.HatchAnEgg().NameId);
        }

        [Fact]
        public void GachaHatchWithAnEmptyPoolHatchesNothing()
        {
            // egg_gold has no hatch results, so the pool is empty.
            GachaHatch hatch = new GachaHatch("egg_gold", m_balancing.GetBalancingDataProvider<HatchResultBalancingData>(), m_logger);

            Assert.False(hatch.IsHatchValid());
            Assert.Null(hatch.HatchAnEgg());
            // Exactly two errors are expected from building this hatch and calling it on an empty
            // pool.
            Assert.Equal(2, m_log.Errors.Count);
        }

        [Fact]
        public void FlockerFactoryGivesEachBirdTheNextUniqueId()
        {
            // The counter starts at 7; each created bird should take the current value and raise
            // the counter by one.
            PlayerSharedDataObject player = new PlayerSharedDataObject { NextFreeUniqueId = 7 };
            HatchResultBalancingData hatchResult = m_balancing.GetBalancingDataProvider<HatchResultBalancingData>().GetBalancingData("hatch_red");

            // The bird hatched from hatch_red takes its level, 3, from the level data passed in.
            FlockerSharedGameData hatched = FlockerFactory.CreateBird(hatchResult, new HatchResultLevelBalancingData { Level = 3 }, m_balancing.GetBalancingDataProvider<FlockerBalancingData>(), m_balancing.GetBalancingDataProvider<LevelProgressionBalancingData>(), player, m_logger);
            // The bird created by name is made at level 2 with the flag true and is expected to
            // come out marked new.
            FlockerSharedGameData created = FlockerFactory.CreateBird("bird_red", 2, true, m_balancing.GetBalancingDataProvider<FlockerBalancingData>(), m_balancing.GetBalancingDataProvider<LevelProgressionBalancingData>(), player, m_logger);

            // Ids 7 and 8 go out in call order, which leaves 9 as the next free id.
            Assert.Equal(new[] { 7, 8 }, new[] { hatched.Data.UniqueId, created.Data.UniqueId });
            Assert.Equal(9, player.NextFreeUniqueId);
            Assert.Equal(3, hatched.Data.Level);
            // 40 equals flocker_2's PointsForLevel, the points of the level-2 step.
            Assert.Equal(40, created.Data.Value);
            Assert.True(created.Data.IsNew);
            Assert.Equal("bird_red", created.BalancingData.NameId);
        }
    }
}
