using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class TextParserTests
    {
        [Fact]
        public void ReactionStrategiesAreReadAndShortEntriesSkipped()
        {
            List<ReactionStrategy> strategies = ReactionStrategySerializerHelper.DeserializeReactionStrategiesFromString(
                "HealthBelow:50, Never, IncreaseDamage, 2;\r\nenraged,notenraged,SetActiveSkill,skill_rage;HealthAbove,Never;");

            Assert.Equal(2, strategies.Count);
            Assert.Equal(ReactionStrategyTrigger.HealthBelow, strategies[0].StartTrigger);
            Assert.Equal("50", strategies[0].StartTriggerValue);
            Assert.Equal(ReactionStrategyTrigger.Never, strategies[0].StopTrigger);
            Assert.Equal(string.Empty, strategies[0].StopTriggerValue);
            Assert.Equal(ReactionStrategyType.IncreaseDamage, strategies[0].Type);
            Assert.Equal("2", strategies[0].Value);
            Assert.Equal(ReactionStrategyTrigger.Enraged, strategies[1].StartTrigger);
            Assert.Equal(ReactionStrategyType.SetActiveSkill, strategies[1].Type);
            Assert.Equal("skill_rage", strategies[1].Value);
        }

        [Fact]
        public void UnknownReactionTriggerThrows()
        {
            Assert.Throws<ArgumentException>(() =>
                ReactionStrategySerializerHelper.DeserializeSingleReactionStrategyFromString("Sleeping,Never,None,0"));
        }
    }
}
