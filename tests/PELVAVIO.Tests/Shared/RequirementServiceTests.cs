/*
 * Builds a RequirementService over a fixed clock and empty balancing, plus a player with 3
 * sessions, an offline counter pvp_wins of 2 and current zone 7, and checks single requirements
 * against those values. The Theory rows pair a requirement type and NameId qualifier with a value
 * and state whether it should be met. List checking is expected to stop at the first failed
 * requirement and report only that one, and a null list passes. The last Fact uses a ServerWorld
 * instead, to check the leader-skill requirements when the leader slot holds -1.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet.Services;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;
using PELVAVIO.Shared.vLatest.Logic.RequirementService;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedGameData;
using PELVAVIO.Tests.Server;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class RequirementServiceTests
    {
        /// <summary>
        /// The service and the timestamp Fact share this clock, so "now" means the same instant in
        /// both.
        /// </summary>
        private readonly FixedClock m_clock = new FixedClock();
        private readonly IRequirementService m_service;
        private readonly PlayerSharedGameData m_player;

        public RequirementServiceTests()
        {
            ErrorLog log;
            // The service gets fresh game-play values and a balancing service with no data, so
            // every check here depends only on the player and the clock.
            m_service = new RequirementService().InitializeRequirementOperations(null, ErrorLog.Create(out log), m_clock, new GlobalGamePlayValues(), new BalancingDataService());
            m_player = new PlayerSharedGameData().SetInstancedData(new PlayerSharedDataObject());
            // These two values are what the Session and OfflineRequirement rows compare against.
            m_player.SessionCount = 3;
            m_player.OfflineRequirements["pvp_wins"] = 2;
            // Zone 7 is one of region_2's zones, and the region lookup uses a balancing service
            // built only for this. The HasRegionIndex rows expect the player's region index to be
            // 2.
            m_player.SetCurrentZoneAndRegion(7, new BalancingDataService()
                .SetBalancingDataList(new List<RegionBalancingData> { new RegionBalancingData { NameId = "region_2", RegionIndex = 2, ContainedZones = new List<int> { 6, 7 } } })
                .GetBalancingDataProvider<RegionBalancingData>());
        }

        private static Requirement Req(RequirementType type, string nameId, float value)
        {
            return new Requirement { RequirementType = type, NameId = nameId, Value = value };
        }

        /// <summary>
        /// With 3 sessions, a plain Session requirement of 3 is met and one of 4 is not, while the
        /// "max" row with 3 is expected to fail. Against region index 2, "greater" 2 fails and
        /// "gequal" 2 is met. A counter the player never recorded, such as pvp_losses, fails.
        /// </summary>
        [Theory]
        [InlineData(RequirementType.Session, "", 3, true)]
        [InlineData(RequirementType.Session, "", 4, false)]
        [InlineData(RequirementType.Session, "max", 3, false)]
        [InlineData(RequirementType.OfflineRequirement, "pvp_wins", 2, true)]
        [InlineData(RequirementType.OfflineRequirement, "pvp_losses", 1, false)]
        [InlineData(RequirementType.HasZoneIndex, "", 7, true)]
        [InlineData(RequirementType.HasRegionIndex, "greater", 2, false)]
        [InlineData(RequirementType.HasRegionIndex, "gequal", 2, true)]
        public void PlayerRequirementsAreChecked(RequirementType type, string nameId, float value, bool met)
        {
            Assert.Equal(met, m_service.CheckRequirement(m_player, Req(type, nameId, value)));
        }

        [Fact]
        public void TimestampsCompareWithTheClock()
        {
            // Both values come from the same clock. Now is earlier than now + 60, so "before"
            // holds and "after" does not.
            long now = m_clock.GetCurrentTimestamp();
            Assert.True(m_service.CheckRequirement(m_player, Req(RequirementType.CheckTimestamp, "before", now + 60)));
            Assert.False(m_service.CheckRequirement(m_player, Req(RequirementType.CheckTimestamp, "after", now + 60)));
        }

        [Fact]
        public void UnknownRequirementTypeCountsAsMet()
        {
            // IsSpecificWeekday is expected to fall outside the types this service handles, so it
            // counts as met whatever the weekday.
            Assert.True(m_service.CheckRequirement(m_player, Req(RequirementType.IsSpecificWeekday, "monday", 1)));
        }

        [Fact]
        public void CheckingAListStopsAtTheFirstFailure()
        {
            // The first requirement (1 session) passes and the second (10 sessions) fails. The
            // third would also fail, so getting a single entry proves that checking stopped at the
            // second.
            List<Requirement> failed;
            var requirements = new List<Requirement>
            {
                Req(RequirementType.Session, "", 1),
                Req(RequirementType.Session, "", 10),
                Req(RequirementType.OfflineRequirement, "missing", 1)
            };

            Assert.False(m_service.CheckGenericRequirements(m_player, requirements, out failed));
            Assert.Same(requirements[1], Assert.Single(failed));
            // A null list counts as all requirements met.
            Assert.True(m_service.CheckGenericRequirements(m_player, null, out failed));
        }

        [Fact]
        public void ATeamLeaderNoLongerInTheInventoryHasNoLeaderSkill()
        {
            var world = new ServerWorld();
            // Slot 0 of the selected list is set to -1, which the test expects to leave the team
            // without a leader flocker. So the "have" check fails and the "not have" check passes.
            world.Player.SelectedFlockerList[0] = -1;

            Assert.False(world.Services.Requirements.CheckRequirement(world.Player, Req(RequirementType.HaveLeaderSkillParameter, "damage", 1)));
            Assert.True(world.Services.Requirements.CheckRequirement(world.Player, Req(RequirementType.NotHaveLeaderSkillParameter, "damage", 1)));
        }
    }
}
