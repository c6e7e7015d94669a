using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using Xunit;

namespace PELVAVIO.Tests.Server
{
    public class ServerLogicTests
    {
        private readonly ServerWorld m_world = new ServerWorld();

        [Fact]
        public void NewPlayerGetsTheStartInventory()
        {
            Assert.Equal(100, m_world.Value("item_currency_soft"));
            Assert.Empty(m_world.Log.Errors);
        }

        [Fact]
        public void DailyLoginCalendarIsClaimedOncePerDay()
        {
            DailyLoginSharedDataObject calendar = m_world.Logic.ServerLogicDailyLogin.GenerateDailyLoginCalendar(m_world.Context);
            Assert.Equal("calendar_start", calendar.NameId);
            Assert.Equal(2, calendar.DailyLoot.Count);

            UpdateDailyLoginCalenderSharedDataObject claim = null;
            m_world.Logic.ServerLogicDailyLogin.ClaimReward(m_world.Context, calendar, r => claim = r);
            Assert.Equal(1, claim.DailyLoginCalender.Progression);
            Assert.Equal(150, m_world.Value("item_currency_soft"));

            m_world.Logic.ServerLogicDailyLogin.ClaimReward(m_world.Context, calendar, r => claim = r);
            Assert.Equal(1, claim.DailyLoginCalender.Progression);
            Assert.Equal(10, m_world.Value("item_currency_hard"));
        }
    }
}
