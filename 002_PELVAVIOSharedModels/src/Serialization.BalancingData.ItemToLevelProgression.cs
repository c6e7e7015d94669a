/*
 * Serializes and deserializes four balancing-data types (item, league, league setup and level
 * progression) to and from the protobuf wire format, using protobuf-net's ProtoWriter and
 * ProtoReader inside the partial Serialization TypeModel. Each type has a Write overload that
 * emits its fields in ascending field-number order and skips null strings, null collections and
 * zero numbers. Each Read overload loops over field headers in any order, creates the target
 * object on the first field it meets, and merges into the object when one is passed in. Repeated
 * and map fields are written with one header per element and read back by draining consecutive
 * headers with the same number into an existing or new collection. Nested loot tables and map
 * entries are framed as length-delimited sub-items and handed to the matching Write and Read
 * overloads of this class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Writes an ItemBalancingData as five optional string fields numbered 1 to 5, in the order
        /// NameId, PrefabString, IconString, GachaTable, Type. The Read overload below uses the
        /// same numbers, so renumbering only one side would make existing data land in the wrong
        /// property.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData obj, ProtoWriter dest)
        {
            // Only the exact type is accepted: ThrowUnexpectedSubtype throws for a derived
            // instance, so a subclass is never written as if it were the base type.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData))
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData), obj.GetType());
            string nameId = obj.NameId;
            // A null string writes nothing, not even a header, so the reader sees the field as
            // absent and leaves NameId at whatever the target already holds.
            if (nameId != null)
            {
                // WireType.String is protobuf's length-delimited wire type, so this header is
                // followed by the UTF-8 byte length and then the bytes that WriteString emits.
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string prefabString = obj.PrefabString;
            if (prefabString != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(prefabString, dest);
            }
            string iconString = obj.IconString;
            if (iconString != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(iconString, dest);
            }
            string gachaTable = obj.GachaTable;
            if (gachaTable != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(gachaTable, dest);
            }
            string type = obj.Type;
            if (type != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(type, dest);
            }
        }

        /// <summary>
        /// Reads an ItemBalancingData from the current message or sub-item. When obj is null, a new
        /// instance is made on demand. When the caller passes an existing instance, fields found in
        /// the stream overwrite its properties and the rest keep their values, so the same method
        /// serves both fresh reads and merges.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData obj, ProtoReader source)
        {
            int num;
            // ReadFieldHeader yields the next field number, or zero when the current message or
            // sub-item has no more data, which ends the loop. Fields may arrive in any order, and
            // a repeated number just overwrites the earlier value of these single strings.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // Every case repeats this lazy creation so that obj is non-null before any
                        // property is set, whichever field happens to come first in the stream.
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            // NoteObject records the new instance with the reader right after
                            // construction and before any of its fields are read, so the reader
                            // already knows the object while its contents are still being filled
                            // in.
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string nameId = source.ReadString();
                        // A null result leaves the existing NameId untouched. Both branches
                        // continue to the next header, so the check only guards the assignment.
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string prefabString = source.ReadString();
                        if (prefabString != null)
                        {
                            obj.PrefabString = prefabString;
                            continue;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string iconString = source.ReadString();
                        if (iconString != null)
                        {
                            obj.IconString = iconString;
                            continue;
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string gachaTable = source.ReadString();
                        if (gachaTable != null)
                        {
                            obj.GachaTable = gachaTable;
                            continue;
                        }
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string type = source.ReadString();
                        if (type != null)
                        {
                            obj.Type = type;
                            continue;
                        }
                        continue;
                    // Unknown field numbers, for example a field 6 here, are skipped whole by
                    // SkipField according to their wire type, so the known fields around them are
                    // still read. The object is still created first, so the method returns an
                    // instance even when every field is unknown.
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            // Reached when the stream held no fields at all, such as an empty sub-item: a default
            // instance is still created and noted, so a null obj passed in always gives a non-null
            // result.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.ItemBalancingData();
                ProtoReader.NoteObject((object)created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes a LeagueBalancingData. Fields 1 and 3 to 6 are strings, field 2 is a repeated
        /// nested loot table, and fields 7 and 8 are int32 ranks, all written in ascending order.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData))
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData), obj.GetType());
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> lootTables = obj.LeagueLootTablesPerRank;
            // A null list writes nothing, and so does an empty list, since no element means no
            // header. The reader cannot tell the two apart and leaves LeagueLootTablesPerRank as
            // it was in both cases.
            if (lootTables != null)
            {
                List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> list = lootTables;
                // The using block disposes the list enumerator when the loop ends, also if a
                // nested Write throws partway through.
                using (List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable lootTable = enumerator.Current;
                        // Each table gets its own field-2 header rather than one packed block, so
                        // three tables produce three field-2 entries in a row, which the reader's
                        // TryReadFieldHeader loop consumes one by one.
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        // StartSubItem opens a length-delimited frame around the nested table, and
                        // EndSubItem closes it through the token. This keeps the table's own
                        // fields apart from this object's fields, so the two calls must stay
                        // paired around the nested Write.
                        SubItemToken token = ProtoWriter.StartSubItem((object)lootTable, dest);
                        // The static type of lootTable selects the KeyedLootDropTable overload of
                        // Write in this class.
                        Write(lootTable, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            string leagueRunTimer = obj.LeagueRunTimer;
            if (leagueRunTimer != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(leagueRunTimer, dest);
            }
            string leagueLiveTimer = obj.LeagueLiveTimer;
            if (leagueLiveTimer != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(leagueLiveTimer, dest);
            }
            string locaBaseId = obj.LocaBaseId;
            if (locaBaseId != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(locaBaseId, dest);
            }
            string assetBaseId = obj.AssetBaseId;
            if (assetBaseId != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(assetBaseId, dest);
            }
            int rankNeededForPromotion = obj.RankNeededForPromotion;
            // Zero is the protobuf default and is omitted, so a rank of 0 and an absent field read
            // back the same way: the reader keeps the target's current RankNeededForPromotion,
            // which is 0 only for a freshly created object.
            if (rankNeededForPromotion != 0)
            {
                // Variant means a varint: a rank of 3 takes one byte after the header, while a
                // negative int32 written this way takes ten bytes.
                ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
                ProtoWriter.WriteInt32(rankNeededForPromotion, dest);
            }
            int rankNeededForStay = obj.RankNeededForStay;
            if (rankNeededForStay != 0)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
                ProtoWriter.WriteInt32(rankNeededForStay, dest);
            }
        }

        /// <summary>
        /// Reads a LeagueBalancingData in the same way as the item reader, with an extra branch for
        /// the repeated loot-table field and two int32 fields that are assigned without any null
        /// check.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string nameId = source.ReadString();
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> lootTables;
                        // The current list is kept in originalLootTables so that, after reading,
                        // the code can tell whether it built a new list that must be assigned back
                        // or appended to a list the object already owned.
                        List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> originalLootTables = lootTables = obj.LeagueLootTablesPerRank;
                        // A missing list is replaced only in the local variable here. The property
                        // is updated after the loop, and only if a new list was made.
                        if (lootTables == null)
                            lootTables = new List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable>();
                        // FieldNumber is the number just read, 2 in this case. It is used below to
                        // keep pulling elements only while the following header has that same
                        // number.
                        int lootFieldNumber = source.FieldNumber;
                        do
                        {
                            List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> lootTarget = lootTables;
                            // Each element is a length-delimited sub-item. StartSubItem limits the
                            // nested Read to that frame, so its ReadFieldHeader loop stops at the
                            // frame's end instead of consuming this object's later fields, and
                            // EndSubItem moves the reader past the frame.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            // Passing null makes the nested Read create a fresh KeyedLootDropTable
                            // for every element instead of merging into an existing one.
                            PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable lootTable = Read((PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable)null, source);
                            ProtoReader.EndSubItem(token, source);
                            lootTarget.Add(lootTable);
                        } while (source.TryReadFieldHeader(lootFieldNumber));
                        // Example: with a null property and two field-2 entries, a new list of two
                        // is built and differs from null, so it is assigned. If the property
                        // already held a list, the elements were appended to it in place, the
                        // references match, and nothing is assigned. A second field-2 run after
                        // field 3 therefore also appends to the list set by the first run.
                        List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable> newLootTables = lootTables != originalLootTables ? lootTables : (List<PELVAVIO.Shared.vLatest.Generic.KeyedLootDropTable>)null;
                        if (newLootTables != null)
                        {
                            obj.LeagueLootTablesPerRank = newLootTables;
                            continue;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string leagueRunTimer = source.ReadString();
                        if (leagueRunTimer != null)
                        {
                            obj.LeagueRunTimer = leagueRunTimer;
                            continue;
                        }
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string leagueLiveTimer = source.ReadString();
                        if (leagueLiveTimer != null)
                        {
                            obj.LeagueLiveTimer = leagueLiveTimer;
                            continue;
                        }
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string locaBaseId = source.ReadString();
                        if (locaBaseId != null)
                        {
                            obj.LocaBaseId = locaBaseId;
                            continue;
                        }
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string assetBaseId = source.ReadString();
                        if (assetBaseId != null)
                        {
                            obj.AssetBaseId = assetBaseId;
                            continue;
                        }
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        // Unlike the strings, the int32 is assigned directly, so a field 7 present
                        // on the wire with value 0 overwrites a non-zero rank in a merged object.
                        int rankNeededForPromotion = source.ReadInt32();
                        obj.RankNeededForPromotion = rankNeededForPromotion;
                        continue;
                    case 8:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        int rankNeededForStay = source.ReadInt32();
                        obj.RankNeededForStay = rankNeededForStay;
                        continue;
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueBalancingData();
                ProtoReader.NoteObject((object)created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes a LeagueSetupBalancingData: strings, an int64 timestamp, a uint32 player limit,
        /// two repeated string lists in fields 2 and 9, and an int-to-int map in field 12 whose
        /// entries are written as nested pairs.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData))
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData), obj.GetType());
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            List<string> nextUsedLeagues = obj.NextUsedLeagues;
            // As with the loot tables, a null list and an empty list both write nothing and read
            // back identically.
            if (nextUsedLeagues != null)
            {
                List<string> leagues = nextUsedLeagues;
                using (List<string>.Enumerator enumerator = leagues.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string league = enumerator.Current;
                        // List order is kept on the wire, and the reader appends in the same
                        // order, so the list keeps its order through a round trip.
                        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                        ProtoWriter.WriteString(league, dest);
                    }
                }
            }
            long setupStartTimeStamp = obj.SetupStartTimeStamp;
            // A zero timestamp is treated as unset and omitted, like the other numeric fields in
            // this method.
            if (setupStartTimeStamp != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                // An int64 varint takes between one and ten bytes depending on magnitude, so small
                // positive timestamps stay short.
                ProtoWriter.WriteInt64(setupStartTimeStamp, dest);
            }
            uint maximumMatchmakingPlayers = obj.MaximumMatchmakingPlayers;
            if (maximumMatchmakingPlayers != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                // A uint32 is written as an unsigned varint, so values up to 127 fit in a single
                // byte after the header.
                ProtoWriter.WriteUInt32(maximumMatchmakingPlayers, dest);
            }
            string leagueBaseRunTimer = obj.LeagueBaseRunTimer;
            if (leagueBaseRunTimer != null)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                ProtoWriter.WriteString(leagueBaseRunTimer, dest);
            }
            string leagueBaseLiveTimer = obj.LeagueBaseLiveTimer;
            if (leagueBaseLiveTimer != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                ProtoWriter.WriteString(leagueBaseLiveTimer, dest);
            }
            string seasonRunTimer = obj.SeasonRunTimer;
            if (seasonRunTimer != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                ProtoWriter.WriteString(seasonRunTimer, dest);
            }
            string matchmakingStrategyOpponents = obj.MatchmakingStrategyOpponents;
            if (matchmakingStrategyOpponents != null)
            {
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                ProtoWriter.WriteString(matchmakingStrategyOpponents, dest);
            }
            // Field 9 repeats one string per header in the same way as field 2, and is read back
            // by the same append loop.
            List<string> opponentsParameters = obj.MatchmakingStrategyOpponentsParameters;
            if (opponentsParameters != null)
            {
                List<string> parameters = opponentsParameters;
                using (List<string>.Enumerator enumerator = parameters.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string parameter = enumerator.Current;
                        ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                        ProtoWriter.WriteString(parameter, dest);
                    }
                }
            }
            // Fields 10 and 11 are single strings, even though field 9 next to them is a list.
            string matchmakingStratgyCompetitors = obj.MatchmakingStratgyCompetitors;
            if (matchmakingStratgyCompetitors != null)
            {
                ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                ProtoWriter.WriteString(matchmakingStratgyCompetitors, dest);
            }
            string competitorsParameter = obj.MatchmakingStratgyCompetitorsParameter;
            if (competitorsParameter != null)
            {
                ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                ProtoWriter.WriteString(competitorsParameter, dest);
            }
            Dictionary<int, int> levelBrackets = obj.CompetitorsLevelBrackets;
            // Dictionary enumeration order is unspecified, so the order of field-12 entries on the
            // wire may differ from insertion order. The reader rebuilds entries by key, so the
            // order does not change the result.
            if (levelBrackets != null)
            {
                Dictionary<int, int> brackets = levelBrackets;
                using (Dictionary<int, int>.Enumerator bracketEnumerator = brackets.GetEnumerator())
                {
                    while (bracketEnumerator.MoveNext())
                    {
                        KeyValuePair<int, int> bracket = bracketEnumerator.Current;
                        // Each key/value pair becomes one field-12 entry that holds a nested
                        // message, the usual protobuf encoding of a map.
                        ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                        // StartSubItem gets null here instead of the item, unlike the loot-table
                        // loop, which passes each table. The token still brackets the pair's
                        // nested Write, so the entry's length prefix covers exactly that pair.
                        SubItemToken token = ProtoWriter.StartSubItem((object)null, dest);
                        Write(bracket, dest);
                        ProtoWriter.EndSubItem(token, dest);
                    }
                }
            }
            int maxRandomAdjustment = obj.CompetitorsLevelMaxRandomAdjustment;
            // A zero adjustment is omitted, so it reads back as the target's existing value.
            if (maxRandomAdjustment != 0)
            {
                ProtoWriter.WriteFieldHeader(13, WireType.Variant, dest);
                ProtoWriter.WriteInt32(maxRandomAdjustment, dest);
            }
        }

        /// <summary>
        /// Reads a LeagueSetupBalancingData. The two string lists and the map follow the same
        /// append-then-assign-if-new pattern as the loot tables, and the remaining cases assign
        /// single values.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string nameId = source.ReadString();
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        List<string> leagues;
                        // originalLeagues keeps the reference the object held, so only a newly
                        // created list is assigned back below.
                        List<string> originalLeagues = leagues = obj.NextUsedLeagues;
                        if (leagues == null)
                            leagues = new List<string>();
                        int leaguesFieldNumber = source.FieldNumber;
                        do
                        {
                            List<string> leaguesTarget = leagues;
                            // Each element is a plain length-delimited string read directly, with
                            // no sub-item framing, unlike loot tables and map entries.
                            string league = source.ReadString();
                            leaguesTarget.Add(league);
                        } while (source.TryReadFieldHeader(leaguesFieldNumber));
                        // Example: an existing NextUsedLeagues of two items plus three incoming
                        // field-2 entries leaves five items in the same list object, with no
                        // assignment. A null property with three entries gets a new list of three.
                        List<string> newLeagues = leagues != originalLeagues ? leagues : (List<string>)null;
                        if (newLeagues != null)
                        {
                            obj.NextUsedLeagues = newLeagues;
                            continue;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        // The int64 is assigned even when it is zero, so an explicit zero on the
                        // wire overwrites a merged object's timestamp.
                        long setupStartTimeStamp = source.ReadInt64();
                        obj.SetupStartTimeStamp = setupStartTimeStamp;
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        // ReadUInt32 reads the varint written by WriteUInt32, so the full unsigned
                        // range round-trips without a sign change.
                        uint maximumMatchmakingPlayers = source.ReadUInt32();
                        obj.MaximumMatchmakingPlayers = maximumMatchmakingPlayers;
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string leagueBaseRunTimer = source.ReadString();
                        if (leagueBaseRunTimer != null)
                        {
                            obj.LeagueBaseRunTimer = leagueBaseRunTimer;
                            continue;
                        }
                        continue;
                    case 6:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string leagueBaseLiveTimer = source.ReadString();
                        if (leagueBaseLiveTimer != null)
                        {
                            obj.LeagueBaseLiveTimer = leagueBaseLiveTimer;
                            continue;
                        }
                        continue;
                    case 7:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string seasonRunTimer = source.ReadString();
                        if (seasonRunTimer != null)
                        {
                            obj.SeasonRunTimer = seasonRunTimer;
                            continue;
                        }
                        continue;
                    case 8:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string matchmakingStrategyOpponents = source.ReadString();
                        if (matchmakingStrategyOpponents != null)
                        {
                            obj.MatchmakingStrategyOpponents = matchmakingStrategyOpponents;
                            continue;
                        }
                        continue;
                    case 9:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        List<string> parameters;
                        // Same merge rule as NextUsedLeagues: an existing
                        // MatchmakingStrategyOpponentsParameters list grows, and a null one is
                        // replaced by a new list.
                        List<string> originalParameters = parameters = obj.MatchmakingStrategyOpponentsParameters;
                        if (parameters == null)
                            parameters = new List<string>();
                        int parametersFieldNumber = source.FieldNumber;
                        do
                        {
                            List<string> parametersTarget = parameters;
                            string parameter = source.ReadString();
                            parametersTarget.Add(parameter);
                        } while (source.TryReadFieldHeader(parametersFieldNumber));
                        List<string> newParameters = parameters != originalParameters ? parameters : (List<string>)null;
                        if (newParameters != null)
                        {
                            obj.MatchmakingStrategyOpponentsParameters = newParameters;
                            continue;
                        }
                        continue;
                    case 10:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string competitors = source.ReadString();
                        if (competitors != null)
                        {
                            obj.MatchmakingStratgyCompetitors = competitors;
                            continue;
                        }
                        continue;
                    case 11:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string competitorsParameter = source.ReadString();
                        if (competitorsParameter != null)
                        {
                            obj.MatchmakingStratgyCompetitorsParameter = competitorsParameter;
                            continue;
                        }
                        continue;
                    case 12:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        Dictionary<int, int> brackets;
                        // The existing dictionary is kept so that entries can be added to it in
                        // place. A new one is created only when the property is null.
                        Dictionary<int, int> originalBrackets = brackets = obj.CompetitorsLevelBrackets;
                        if (brackets == null)
                            brackets = new Dictionary<int, int>();
                        // Only consecutive field-12 headers are drained here. A later field-12 run
                        // comes back through this case and adds to the dictionary already
                        // assigned.
                        int bracketsFieldNumber = source.FieldNumber;
                        do
                        {
                            Dictionary<int, int> bracketsTarget = brackets;
                            KeyValuePair<int, int> emptyBracket;
                            emptyBracket = new KeyValuePair<int, int>();
                            // A default pair, key 0 and value 0, is passed to the pair reader as
                            // the starting value for each entry.
                            KeyValuePair<int, int> bracketSeed = emptyBracket;
                            // The map entry is its own length-delimited frame, so the pair reader
                            // sees only that entry's key and value fields.
                            SubItemToken token = ProtoReader.StartSubItem(source);
                            KeyValuePair<int, int> bracket = Read(bracketSeed, source);
                            // EndSubItem finishes the entry's frame before the pair is added. The
                            // add goes through ICollection<KeyValuePair<int,int>>, which inserts a
                            // new key, so a key that appears twice in the stream, or one already
                            // in an existing dictionary, makes Dictionary throw ArgumentException
                            // instead of overwriting it.
                            ProtoReader.EndSubItem(token, source);
                            ((ICollection<KeyValuePair<int, int>>)bracketsTarget).Add(bracket);
                        } while (source.TryReadFieldHeader(bracketsFieldNumber));
                        // Example: a null property with entries (1,5) and (10,20) yields a new
                        // dictionary of two, which is assigned here. An existing dictionary was
                        // filled in place and is not reassigned.
                        Dictionary<int, int> newBrackets = brackets != originalBrackets ? brackets : (Dictionary<int, int>)null;
                        if (newBrackets != null)
                        {
                            obj.CompetitorsLevelBrackets = newBrackets;
                            continue;
                        }
                        continue;
                    case 13:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        // Assigned without a zero check, like the other numeric fields in this
                        // reader.
                        int maxRandomAdjustment = source.ReadInt32();
                        obj.CompetitorsLevelMaxRandomAdjustment = maxRandomAdjustment;
                        continue;
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LeagueSetupBalancingData();
                ProtoReader.NoteObject((object)created, source);
                obj = created;
            }
            return obj;
        }

        /// <summary>
        /// Writes a LevelProgressionBalancingData: two strings in fields 1 and 2 and three int32
        /// values in fields 3 to 5, with zeros omitted.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData obj, ProtoWriter dest)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData))
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData), obj.GetType());
            string nameId = obj.NameId;
            if (nameId != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(nameId, dest);
            }
            string progressionType = obj.ProgressionType;
            if (progressionType != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(progressionType, dest);
            }
            int level = obj.Level;
            // A Level of 0 is not written, so it reads back as whatever the target already held,
            // which is 0 for a new instance.
            if (level != 0)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(level, dest);
            }
            int pointsForLevel = obj.PointsForLevel;
            // PointsForLevel and FuseGoldCost follow the same rule: 0 is omitted, and any other
            // value, including a negative one, is written as a varint.
            if (pointsForLevel != 0)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
                ProtoWriter.WriteInt32(pointsForLevel, dest);
            }
            int fuseGoldCost = obj.FuseGoldCost;
            if (fuseGoldCost != 0)
            {
                ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
                ProtoWriter.WriteInt32(fuseGoldCost, dest);
            }
        }

        /// <summary>
        /// Reads a LevelProgressionBalancingData: only strings and int32 values, no collections,
        /// with the same lazy creation and skipping of unknown field numbers as the other readers.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData Read(PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string nameId = source.ReadString();
                        if (nameId != null)
                        {
                            obj.NameId = nameId;
                            continue;
                        }
                        continue;
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        string progressionType = source.ReadString();
                        if (progressionType != null)
                        {
                            obj.ProgressionType = progressionType;
                            continue;
                        }
                        continue;
                    case 3:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        // The int32 values are assigned as read, so a merged object takes the
                        // stream's value for each of fields 3 to 5 that is present and keeps its
                        // own value for those that are absent.
                        int level = source.ReadInt32();
                        obj.Level = level;
                        continue;
                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        int pointsForLevel = source.ReadInt32();
                        obj.PointsForLevel = pointsForLevel;
                        continue;
                    case 5:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        int fuseGoldCost = source.ReadInt32();
                        obj.FuseGoldCost = fuseGoldCost;
                        continue;
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                            ProtoReader.NoteObject((object)created, source);
                            obj = created;
                        }
                        source.SkipField();
                        continue;
                }
            }
            // Empty input still yields a new instance with default values, matching the other
            // readers in this class.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData created = new PELVAVIO.Shared.vLatest.BalancingData.LevelProgressionBalancingData();
                ProtoReader.NoteObject((object)created, source);
                obj = created;
            }
            return obj;
        }
    }
}
