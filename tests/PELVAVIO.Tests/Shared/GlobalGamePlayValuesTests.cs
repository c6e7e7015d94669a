/*
 * Checks how GlobalGamePlayValues turns each value type's text into typed values, and what it does
 * with malformed text. Bad list elements are dropped and a bad single value cannot be read back. A
 * broken dictionary or a type cast from 99 throws while being added.
 */
using System;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.Logic;
using Xunit;

namespace PELVAVIO.Tests.Shared
{
    public class GlobalGamePlayValuesTests
    {
        /// <summary>
        /// Builds one global balancing row from a key, a type and its text.
        /// </summary>
        private static GlobalBalancingData Value(string key, GlobalGamePlayValuesType type, string value)
        {
            return new GlobalBalancingData { NameId = key, Type = type, Value = value };
        }

        [Fact]
        public void EachValueKindIsParsed()
        {
            // max_friends is listed twice, with 10 first and then 20.
            GlobalGamePlayValues values = new GlobalGamePlayValues().AddAndParseAllValues(new List<GlobalBalancingData>
            {
                Value("max_friends", GlobalGamePlayValuesType.Integer, "10"),
                Value("max_friends", GlobalGamePlayValuesType.Integer, "20"),
                Value("team_power_hp_modifier", GlobalGamePlayValuesType.Float, "2.5"),
                Value("xp_bonus", GlobalGamePlayValuesType.FloatList, "1.5;x;2"),
                Value("start_inventory", GlobalGamePlayValuesType.String, "player_start_inventory"),
                Value("tags", GlobalGamePlayValuesType.StringList, "a; b"),
                Value("weights", GlobalGamePlayValuesType.IntList, "1;a;3"),
                Value("revive_cost", GlobalGamePlayValuesType.RequirementList, "PayItem,item_currency_hard,5"),
                Value("login_loot", GlobalGamePlayValuesType.LootTable, "loot_daily,2"),
                Value("members_per_level", GlobalGamePlayValuesType.IntDictionary, "1,10;2,20")
            });

            int i; float f; string s; List<float> fl; List<string> sl; List<int> il; List<Requirement> rl; List<LootDropTable> lt; Dictionary<int, int> dic;
            Assert.True(values.TryGetInt("max_friends", out i));
            // The first row for a duplicated key is the one kept, so 20 is not seen.
            Assert.Equal(10, i);
            Assert.True(values.TryGetFloat("team_power_hp_modifier", out f));
            Assert.Equal(2.5f, f);
            Assert.True(values.TryGetFloatList("xp_bonus", out fl));
            // The x between 1.5 and 2 is dropped instead of failing the whole list.
            Assert.Equal(new[] { 1.5f, 2f }, fl);
            Assert.True(values.TryGetString("start_inventory", out s));
            Assert.Equal("player_start_inventory", s);
            Assert.True(values.TryGetStringList("tags", out sl));
            // Elements are split on semicolons and trimmed, so " b" comes back as b.
            Assert.Equal(new[] { "a", "b" }, sl);
            Assert.True(values.TryGetIntList("weights", out il));
            Assert.Equal(new[] { 1, 3 }, il);
            Assert.True(values.TryGetRequirements("revive_cost", out rl));
            // The requirement text gives type, item and value separated by commas, and the value
            // comes back as the float 5.
            Assert.Equal(5f, Assert.Single(rl).Value);
            Assert.True(values.TryGetLootTable("login_loot", out lt));
            Assert.Equal("loot_daily", Assert.Single(lt).NameId);
            Assert.True(values.TryGetIntDictionary("members_per_level", out dic));
            // Each semicolon part is a key,value pair, so key 2 maps to 20.
            Assert.Equal(20, dic[2]);
            Assert.True(values.HasKey("revive_cost"));
            // HasKey is expected to be true for the requirement list and false for the int list,
            // even though TryGetIntList found weights above.
            Assert.False(values.HasKey("weights"));
        }

        [Fact]
        public void MalformedEntriesAreLeftOutOrRejected()
        {
            GlobalGamePlayValues values = new GlobalGamePlayValues();
            // "3.0" is not integer text, so slots cannot be read back as an int.
            values.AddAndParseValue("slots", "3.0", GlobalGamePlayValuesType.Integer);
            values.AddAndParseValue("speed", "fast", GlobalGamePlayValuesType.Float);

            int i; float f;
            Assert.False(values.TryGetInt("slots", out i));
            Assert.False(values.TryGetFloat("speed", out f));
            // The lone part "2" has no value after it, and adding the entry throws
            // IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => values.AddAndParseValue("pairs", "1,10;2", GlobalGamePlayValuesType.IntDictionary));
            // A type cast from 99 is rejected with ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => values.AddAndParseValue("odd", "1", (GlobalGamePlayValuesType)99));
        }
    }
}
