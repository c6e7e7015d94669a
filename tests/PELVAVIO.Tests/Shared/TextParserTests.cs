/*
 * Checks the string deserializers for reaction strategies, requirements, loot tables, NPC
 * interactions and tutorial triggers. In these inputs, entries are split by semicolons and fields
 * by commas. Surrounding spaces and line breaks are trimmed, and lowercase enum names such as
 * "enraged", "level" and "start" still parse. Entries with too few fields or only blanks are
 * skipped. Unknown enum names throw ArgumentException, and non-numeric amounts or values throw
 * FormatException.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest.Generic;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class TextParserTests
    {
        [Fact]
        public void ReactionStrategiesAreReadAndShortEntriesSkipped()
        {
            // The colon in "HealthBelow:50" separates trigger and value, while a bare "Never" gets
            // an empty value; the last entry has only two fields and is dropped, leaving 2.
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
            // The single-entry parser throws on a trigger name that is not in the enum.
            Assert.Throws<ArgumentException>(() =>
                ReactionStrategySerializerHelper.DeserializeSingleReactionStrategyFromString("Sleeping,Never,None,0"));
        }

        [Fact]
        public void RequirementsAreReadWithEmptyNamesKept()
        {
            // "level,,2.5" keeps an empty name and a fractional value; the blank entry and the
            // two-field "Session,max" are skipped, leaving 2.
            List<Requirement> requirements = RequirementSerializerHelper.DeserializeRequirementsFromString(
                "HaveItem, item_currency_soft, 100;\r\nlevel,,2.5; ;Session,max");

            Assert.Equal(2, requirements.Count);
            Assert.Equal(RequirementType.HaveItem, requirements[0].RequirementType);
            Assert.Equal("item_currency_soft", requirements[0].NameId);
            Assert.Equal(100f, requirements[0].Value);
            Assert.Equal(RequirementType.Level, requirements[1].RequirementType);
            Assert.Equal(string.Empty, requirements[1].NameId);
            Assert.Equal(2.5f, requirements[1].Value);
        }

        [Fact]
        public void MalformedRequirementsThrow()
        {
            // "lots" is not a number, and "HaveUnicorn" is not a requirement type.
            Assert.Throws<FormatException>(() => RequirementSerializerHelper.DeserializeRequirementsFromString("HaveItem,item_currency_soft,lots"));
            Assert.Throws<ArgumentException>(() => RequirementSerializerHelper.DeserializeRequirementsFromString("HaveUnicorn,item_unicorn,1"));
        }

        [Fact]
        public void LootTablesAreReadPlainAndKeyed()
        {
            // "loot_broken" has no amount and is skipped; the space before 250 is trimmed.
            List<LootDropTable> tables = LootDropSerializerHelper.DeserializeLootTableEntriesFromString("loot_chest_small,1;item_currency_soft, 250;loot_broken");
            // Keyed entries read key, name and amount in that order; "2,loot_rank_2" lacks an
            // amount and is skipped.
            List<KeyedLootDropTable> keyed = LootDropSerializerHelper.DeserializeKeyedLootTableEntriesFromString("1,loot_rank_1,2;2,loot_rank_2");

            Assert.Equal(new[] { "loot_chest_small", "item_currency_soft" }, tables.ConvertAll(t => t.NameId));
            Assert.Equal(250, tables[1].Amount);
            Assert.Equal(1, Assert.Single(keyed).KeyId);
            Assert.Equal("loot_rank_1", keyed[0].NameId);
            Assert.Equal(2, keyed[0].Amount);
            // The loot-table helper throws on a non-numeric amount.
            Assert.Throws<FormatException>(() => LootTableSerializerHelper.DeserializeLootDropTableEntriesFromString("loot_chest_small,many"));
        }

        [Fact]
        public void NpcInteractionListsAndTutorialTriggersAreRead()
        {
            // Lists are split by semicolons, the setups inside a list by commas, and each setup's
            // type from its parameter by a colon; "OpenShop" has no colon and gets an empty
            // parameter.
            List<NpcInteractionList> lists = NpcInteractionSerializerHelper.DeserializeNpcInteractionEntriesFromString(
                "SendLootMessage:loot_npc_gift, SetAnimationTrigger:wave;OpenShop");
            // Tutorial triggers read type then id; the lone lowercase "start" still parses as a
            // type.
            List<TutorialTriggerSetup> triggers = TutorialStepSerializerHelper.DeserializeTutorialTriggerSetupsFromString("Finish,step_intro_02;start");

            Assert.Equal(2, lists.Count);
            Assert.Equal(NpcInteractionType.SetAnimationTrigger, lists[0].InteractionSetups[1].InteractionType);
            Assert.Equal("wave", lists[0].InteractionSetups[1].InteractionParameter);
            Assert.Equal(string.Empty, Assert.Single(lists[1].InteractionSetups).InteractionParameter);
            Assert.Equal("step_intro_02", triggers[0].TriggerId);
            Assert.Equal(TutorialStepTriggerType.Start, triggers[1].TriggerType);
            // An interaction type that is not in the enum throws.
            Assert.Throws<ArgumentException>(() => NpcInteractionSerializerHelper.DeserializeNpcInteractionEntriesFromString("Dance:tango"));
        }
    }
}
