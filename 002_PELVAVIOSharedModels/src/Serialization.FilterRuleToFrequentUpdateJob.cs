/*
 * Converts a set of game enums to and from fixed protobuf varint numbers inside the partial
 * Serialization type model. Each Write overload writes a field-1 varint header and then a number
 * from an explicit case table. Each Read overload reads one Int32 that the caller has already
 * positioned past its header, then maps it back through a matching table. The first parameter only
 * picks the overload by type, and its value is never read. Unknown values throw in both
 * directions, the methods are static, and they share no state, so each Write/Read pair must keep
 * identical numbering.
 */
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using ProtoBuf;
using ProtoBuf.Meta;
using PELVAVIO.Shared.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.FrequentUpdate;

namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : TypeModel
    {
        /// <summary>
        /// Reads a FilterRule from a varint already positioned by the caller. The parameter a is
        /// never used; it only selects this overload. Wire values 0 to 7 map to Equal through
        /// ContainAny, and anything else throws, so a peer sending a newer member fails the whole
        /// read instead of getting a default.
        /// </summary>
        private static FilterRule Read(FilterRule a, ProtoReader b)
        {
            // r starts at the enum's zero value only so that the final return compiles; to the
            // compiler, the ThrowEnumException call in default is an ordinary call that might
            // return, so r would not be definitely assigned without this line.
            FilterRule r = new FilterRule();
            // Only the varint payload is consumed here; no field header is read, unlike the Write
            // overloads which emit their own field-1 header before the number.
            int d = b.ReadInt32();
            // A negative varint, or one above 7, matches no case and falls through to default.
            switch (d)
            {
                case 0:
                    r = FilterRule.Equal;
                    break;
                case 1:
                    r = FilterRule.NotEqual;
                    break;
                case 2:
                    r = FilterRule.Contain;
                    break;
                case 3:
                    r = FilterRule.NotContain;
                    break;
                case 4:
                    r = FilterRule.ContainParts;
                    break;
                case 5:
                    r = FilterRule.NotContainParts;
                    break;
                case 6:
                    r = FilterRule.Always;
                    break;
                case 7:
                    r = FilterRule.ContainAny;
                    break;
                default:
                    // For example, a wire value of 8 reaches here, and the exception carries both
                    // typeof(FilterRule) and the raw 8, so the failing number shows in the error.
                    b.ThrowEnumException(typeof (FilterRule), d);
                    break;
            }
            // Reached only after one of the eight cases set r; the default path leaves through the
            // exception.
            return r;
        }

        /// <summary>
        /// Maps TaskDifficulty to wire numbers Any 0, Normal 1, Hard 2, Insane 3, which
        /// Read(TaskDifficulty) reverses. For example, Hard goes out as the header byte 0x08, which
        /// is (1 &lt;&lt; 3) | 0 for field 1 as a varint, followed by the byte 0x02.
        /// </summary>
        private static void Write(TaskDifficulty a, ProtoWriter b)
        {
            // The header goes out before the switch, so an unmatched value throws after the header
            // is already in the writer.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case TaskDifficulty.Any:
                    // Any is written as an explicit 0 rather than skipped, so the reader always
                    // sees a value after the header.
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case TaskDifficulty.Normal:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case TaskDifficulty.Hard:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case TaskDifficulty.Insane:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                default:
                    // A value that is none of the four named members, such as an integer cast to
                    // TaskDifficulty, lands here and throws instead of writing a number.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reverse of the TaskDifficulty writer: 0 is Any, 1 Normal, 2 Hard, 3 Insane. The wire
        /// numbers are fixed by this table, not by the enum's own underlying values, so reordering
        /// the enum does not change the format but renumbering here does.
        /// </summary>
        private static TaskDifficulty Read(TaskDifficulty a, ProtoReader b)
        {
            // Initialised for definite assignment only, for the same reason as in the FilterRule
            // reader; each valid case overwrites it.
            TaskDifficulty r = new TaskDifficulty();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = TaskDifficulty.Any;
                    break;
                case 1:
                    r = TaskDifficulty.Normal;
                    break;
                case 2:
                    r = TaskDifficulty.Hard;
                    break;
                case 3:
                    r = TaskDifficulty.Insane;
                    break;
                default:
                    // For example, a stored 4 or a negative number throws here rather than
                    // yielding Any.
                    b.ThrowEnumException(typeof (TaskDifficulty), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a PigAttackGroupType as field 1: Individual is 0, TypeCombined 1, AllCombined 2. This table and the
        /// Read overload below must stay in step.
        /// </summary>
        private static void Write(PigAttackGroupType a, ProtoWriter b)
        {
            // Each overload in this set writes field number 1 with the Variant wire type, so the
            // caller decides which message the field belongs to and this code only fills in its
            // value.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case PigAttackGroupType.Individual:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case PigAttackGroupType.TypeCombined:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case PigAttackGroupType.AllCombined:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                default:
                    // An unnamed value throws after the field-1 header has been written.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads a PigAttackGroupType. Values outside 0 to 2 throw, so an AllCombined-like value added on
        /// one side only breaks reading on the other.
        /// </summary>
        private static PigAttackGroupType Read(PigAttackGroupType a, ProtoReader b)
        {
            PigAttackGroupType r = new PigAttackGroupType();
            // The number is read as a signed 32-bit value, so a varint encoding of a negative
            // number still reaches the switch and falls to default.
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = PigAttackGroupType.Individual;
                    break;
                case 1:
                    r = PigAttackGroupType.TypeCombined;
                    break;
                case 2:
                    r = PigAttackGroupType.AllCombined;
                    break;
                default:
                    // For example, a wire value of 3 has no case and throws with
                    // typeof(PigAttackGroupType) and 3.
                    b.ThrowEnumException(typeof (PigAttackGroupType), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a CombatBehaviourState as field 1, covering seven states numbered 0 to 6 in
        /// flee-cycle order. Inserting a state in the middle would shift every later number and
        /// break older peers, so new states belong at the end with a new number.
        /// </summary>
        private static void Write(CombatBehaviourState a, ProtoWriter b)
        {
            // Each state is written with an explicit number, so the byte for, say, Impact is the
            // header 0x08 followed by 0x04, whatever the enum's declared underlying value is.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case CombatBehaviourState.None:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case CombatBehaviourState.Start:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case CombatBehaviourState.MovementStarted:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case CombatBehaviourState.MovementFinished:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case CombatBehaviourState.Impact:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case CombatBehaviourState.Finish:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case CombatBehaviourState.CT:
                    // CT is the last mapped state and takes 6, the highest number the reader
                    // accepts.
                    ProtoWriter.WriteInt32(6, b);
                    break;
                default:
                    // A CombatBehaviourState with no case here throws after the header is out, so
                    // a partial field can be left in the writer.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads a CombatBehaviourState from wire numbers 0 to 6. The numbers must mirror the
        /// writer above exactly; for example, 3 must stay MovementFinished on both sides.
        /// </summary>
        private static CombatBehaviourState Read(CombatBehaviourState a, ProtoReader b)
        {
            // The zero value is only a placeholder for the compiler; it is never returned for a
            // bad number because default throws.
            CombatBehaviourState r = new CombatBehaviourState();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = CombatBehaviourState.None;
                    break;
                case 1:
                    r = CombatBehaviourState.Start;
                    break;
                case 2:
                    r = CombatBehaviourState.MovementStarted;
                    break;
                case 3:
                    r = CombatBehaviourState.MovementFinished;
                    break;
                case 4:
                    r = CombatBehaviourState.Impact;
                    break;
                case 5:
                    r = CombatBehaviourState.Finish;
                    break;
                case 6:
                    r = CombatBehaviourState.CT;
                    break;
                default:
                    // Numbers 7 and above, or below 0, throw rather than defaulting to None.
                    b.ThrowEnumException(typeof (CombatBehaviourState), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Maps TutorialStepType to wire numbers 0 to 7, from Empty 0 through SpawnRandomMarkers 7,
        /// in the order of the cases below. Read(TutorialStepType) uses the same table, so a change
        /// to one number must be made in both switches or the two sides will decode different
        /// steps.
        /// </summary>
        private static void Write(TutorialStepType a, ProtoWriter b)
        {
            // The header for field 1 is written first; the step number follows as a single varint
            // byte, since every mapped value is below 128.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case TutorialStepType.Empty:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case TutorialStepType.RegisterDialog:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case TutorialStepType.ShowTutorialMarker:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case TutorialStepType.SpawnDialog:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case TutorialStepType.ShowCombatHint:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case TutorialStepType.ShowTutorialDragToTeamMarker:
                    // ShowTutorialDragToTeamMarker sits between ShowCombatHint and SpawnCampaign,
                    // so its 5 ties the numbering of those neighbours together.
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case TutorialStepType.SpawnCampaign:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case TutorialStepType.SpawnRandomMarkers:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                default:
                    // Any TutorialStepType missing from this table cannot be serialised at all; it
                    // throws here rather than being written with some other number.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reverses the TutorialStepType writer above, accepting only 0 to 7. It expects the reader
        /// to sit just past the field header, because it reads only the value.
        /// </summary>
        private static TutorialStepType Read(TutorialStepType a, ProtoReader b)
        {
            // Set to the zero value only so that the return after the switch is definitely
            // assigned.
            TutorialStepType r = new TutorialStepType();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = TutorialStepType.Empty;
                    break;
                case 1:
                    r = TutorialStepType.RegisterDialog;
                    break;
                case 2:
                    r = TutorialStepType.ShowTutorialMarker;
                    break;
                case 3:
                    r = TutorialStepType.SpawnDialog;
                    break;
                case 4:
                    r = TutorialStepType.ShowCombatHint;
                    break;
                case 5:
                    r = TutorialStepType.ShowTutorialDragToTeamMarker;
                    break;
                case 6:
                    r = TutorialStepType.SpawnCampaign;
                    break;
                case 7:
                    // 7 is the highest accepted step; for example, a wire value of 8 goes to
                    // default.
                    r = TutorialStepType.SpawnRandomMarkers;
                    break;
                default:
                    // The exception names typeof(TutorialStepType) and the raw number, and r is
                    // discarded.
                    b.ThrowEnumException(typeof (TutorialStepType), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a TimerType as field 1 with numbers 0 to 6. Cooldown is 0, which is also the varint
        /// that protobuf treats as a field's default.
        /// </summary>
        private static void Write(TimerType a, ProtoWriter b)
        {
            // For example, Forever is written as 0x08 then 0x05; Calendar as 0x08 then 0x06.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case TimerType.Cooldown:
                    // Cooldown is written explicitly even though it is 0, so the field is present
                    // on the wire rather than omitted.
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case TimerType.DailyUTC:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case TimerType.DailyLocal:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case TimerType.CooldownExternal:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case TimerType.CooldownInternal:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case TimerType.Forever:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case TimerType.Calendar:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                default:
                    // A TimerType outside the seven mapped members throws here, with the header
                    // already written.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads a TimerType from numbers 0 to 6 and throws on anything else, so it keeps the same
        /// rule as the other enum readers.
        /// </summary>
        private static TimerType Read(TimerType a, ProtoReader b)
        {
            // Initialised only for definite assignment; each case overwrites it.
            TimerType r = new TimerType();
            // Reads just the payload; the caller must already have consumed the field-1 header
            // that the writer emits.
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = TimerType.Cooldown;
                    break;
                case 1:
                    r = TimerType.DailyUTC;
                    break;
                case 2:
                    r = TimerType.DailyLocal;
                    break;
                case 3:
                    r = TimerType.CooldownExternal;
                    break;
                case 4:
                    r = TimerType.CooldownInternal;
                    break;
                case 5:
                    r = TimerType.Forever;
                    break;
                case 6:
                    r = TimerType.Calendar;
                    break;
                default:
                    b.ThrowEnumException(typeof (TimerType), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a ClanTitle as field 1: Member 0, Officer 1, CoLeader 2, Leader 3. Only the mapping
        /// is fixed here; nothing in this code orders or compares titles.
        /// </summary>
        private static void Write(ClanTitle a, ProtoWriter b)
        {
            // Each title becomes one varint after the field-1 header; for example, CoLeader
            // produces the bytes 0x08 0x02.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case ClanTitle.Member:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case ClanTitle.Officer:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case ClanTitle.CoLeader:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case ClanTitle.Leader:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                default:
                    // An unmapped title throws after the header has been written.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads a ClanTitle. An unknown number throws instead of falling back to Member, so a bad
        /// value never silently strips a title.
        /// </summary>
        private static ClanTitle Read(ClanTitle a, ProtoReader b)
        {
            // The zero value here would be Member, but it is never returned on bad input because
            // default throws first.
            ClanTitle r = new ClanTitle();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = ClanTitle.Member;
                    break;
                case 1:
                    r = ClanTitle.Officer;
                    break;
                case 2:
                    r = ClanTitle.CoLeader;
                    break;
                case 3:
                    r = ClanTitle.Leader;
                    break;
                default:
                    // For example, 4 or -1 from the wire throws with typeof(ClanTitle) and that
                    // number.
                    b.ThrowEnumException(typeof (ClanTitle), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a ClanJoinType as field 1 with numbers Anyone 0 through Nobody 3. The Read overload
        /// below uses the same table.
        /// </summary>
        private static void Write(ClanJoinType a, ProtoWriter b)
        {
            // Writes the header before the mapping, so Nobody goes out as 0x08 followed by 0x03.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case ClanJoinType.Anyone:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case ClanJoinType.Invitation:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case ClanJoinType.Request:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case ClanJoinType.Nobody:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                default:
                    // A ClanJoinType that is not one of the four mapped members throws instead of
                    // being coerced.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reverses the ClanJoinType writer: 0 Anyone, 1 Invitation, 2 Request, 3 Nobody. As with
        /// the other readers, it reads only the value and throws on any other number.
        /// </summary>
        private static ClanJoinType Read(ClanJoinType a, ProtoReader b)
        {
            // The zero value is a placeholder for definite assignment; it is not a fallback to
            // Anyone.
            ClanJoinType r = new ClanJoinType();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = ClanJoinType.Anyone;
                    break;
                case 1:
                    r = ClanJoinType.Invitation;
                    break;
                case 2:
                    r = ClanJoinType.Request;
                    break;
                case 3:
                    r = ClanJoinType.Nobody;
                    break;
                default:
                    // For example, a wire value of 5 ends here with the type and the raw number in
                    // the exception.
                    b.ThrowEnumException(typeof (ClanJoinType), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a ClanRankingFetchMethod as field 1: TopRanked is 0 and YourRank is 1. Any other
        /// value throws before a number is written.
        /// </summary>
        private static void Write(ClanRankingFetchMethod a, ProtoWriter b)
        {
            // With only two members, each call writes the header byte 0x08 and then 0x00 or 0x01.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case ClanRankingFetchMethod.TopRanked:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case ClanRankingFetchMethod.YourRank:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                default:
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Decodes the two-member ClanRankingFetchMethod: 0 is TopRanked and 1 is YourRank, and any
        /// other number throws.
        /// </summary>
        private static ClanRankingFetchMethod Read(ClanRankingFetchMethod a, ProtoReader b)
        {
            // Only there so that r is assigned on the default path as far as the compiler can
            // tell.
            ClanRankingFetchMethod r = new ClanRankingFetchMethod();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = ClanRankingFetchMethod.TopRanked;
                    break;
                case 1:
                    r = ClanRankingFetchMethod.YourRank;
                    break;
                default:
                    // For example, a wire value of 2 is rejected here rather than read as
                    // TopRanked.
                    b.ThrowEnumException(typeof (ClanRankingFetchMethod), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes a ClanSearchFilterRule as field 1: StartsWithIgnoreCase 0, ContainsIgnoreCase 1, EqualsIgnoreCase 2. This table
        /// is separate from FilterRule's, so the same number can mean different things in the two
        /// enums.
        /// </summary>
        private static void Write(ClanSearchFilterRule a, ProtoWriter b)
        {
            // For example, EqualsIgnoreCase goes out as 0x08 then 0x02; FilterRule's 2 is written
            // by its own table.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case ClanSearchFilterRule.StartsWithIgnoreCase:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case ClanSearchFilterRule.ContainsIgnoreCase:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case ClanSearchFilterRule.EqualsIgnoreCase:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                default:
                    // Any value beyond the three mapped rules throws after the header is written.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Decodes ClanSearchFilterRule with the table its writer uses: 0 StartsWithIgnoreCase, 1
        /// ContainsIgnoreCase, 2 EqualsIgnoreCase. This switch is independent of the FilterRule
        /// reader, so the same number decodes differently depending on which overload the caller
        /// picks.
        /// </summary>
        private static ClanSearchFilterRule Read(ClanSearchFilterRule a, ProtoReader b)
        {
            // Zero value only for definite assignment; never returned for an unknown number.
            ClanSearchFilterRule r = new ClanSearchFilterRule();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = ClanSearchFilterRule.StartsWithIgnoreCase;
                    break;
                case 1:
                    r = ClanSearchFilterRule.ContainsIgnoreCase;
                    break;
                case 2:
                    r = ClanSearchFilterRule.EqualsIgnoreCase;
                    break;
                default:
                    // For example, 3 has no case and throws with typeof(ClanSearchFilterRule) and
                    // 3.
                    b.ThrowEnumException(typeof (ClanSearchFilterRule), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes an EventSpawnObjectType as field 1 with numbers 0 to 10. Seasonal members sit
        /// inside the same fixed numbering, so adding one means appending 11 or higher.
        /// </summary>
        private static void Write(EventSpawnObjectType a, ProtoWriter b)
        {
            // All eleven values fit in one varint byte; EventChest, for example, becomes 0x08
            // followed by 0x0A.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case EventSpawnObjectType.EventScoutTarget:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case EventSpawnObjectType.IslandCollectibles:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case EventSpawnObjectType.TownCollectibles:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case EventSpawnObjectType.BattleCollectibles:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                // EventDungeon takes 4 and splits the collectible members 1 to 3 from the Event
                // members 5 to 10; the numbers are set by this table, not by any grouping.
                case EventSpawnObjectType.EventDungeon:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case EventSpawnObjectType.EventTeam:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case EventSpawnObjectType.EventKillPig:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case EventSpawnObjectType.EventKillPigWithTag:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                case EventSpawnObjectType.EventCombatTable:
                    ProtoWriter.WriteInt32(8, b);
                    break;
                case EventSpawnObjectType.EventNpc:
                    ProtoWriter.WriteInt32(9, b);
                    break;
                case EventSpawnObjectType.EventChest:
                    ProtoWriter.WriteInt32(10, b);
                    break;
                default:
                    // An EventSpawnObjectType without a case here throws after the header is out.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reads an EventSpawnObjectType from numbers 0 to 10. The numbers must match the writer
        /// above one for one.
        /// </summary>
        private static EventSpawnObjectType Read(EventSpawnObjectType a, ProtoReader b)
        {
            // Initialised only for definite assignment; each of the eleven cases overwrites it.
            EventSpawnObjectType r = new EventSpawnObjectType();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = EventSpawnObjectType.EventScoutTarget;
                    break;
                case 1:
                    r = EventSpawnObjectType.IslandCollectibles;
                    break;
                case 2:
                    r = EventSpawnObjectType.TownCollectibles;
                    break;
                case 3:
                    r = EventSpawnObjectType.BattleCollectibles;
                    break;
                case 4:
                    r = EventSpawnObjectType.EventDungeon;
                    break;
                case 5:
                    r = EventSpawnObjectType.EventTeam;
                    break;
                case 6:
                    r = EventSpawnObjectType.EventKillPig;
                    break;
                case 7:
                    r = EventSpawnObjectType.EventKillPigWithTag;
                    break;
                case 8:
                    r = EventSpawnObjectType.EventCombatTable;
                    break;
                case 9:
                    r = EventSpawnObjectType.EventNpc;
                    break;
                case 10:
                    r = EventSpawnObjectType.EventChest;
                    break;
                default:
                    // For example, 11 or any negative number throws rather than mapping to
                    // EventScoutTarget.
                    b.ThrowEnumException(typeof (EventSpawnObjectType), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Writes an AvatarSource as field 1: Internal is 0 and External is 1.
        /// </summary>
        private static void Write(AvatarSource a, ProtoWriter b)
        {
            // For example, External is written as 0x08 then 0x01.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case AvatarSource.Internal:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case AvatarSource.External:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                default:
                    // Only Internal and External can be written; any other value throws.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }

        /// <summary>
        /// Reverses the AvatarSource writer: 0 is Internal, 1 is External, and anything else
        /// throws. The first parameter only picks this overload by type.
        /// </summary>
        private static AvatarSource Read(AvatarSource a, ProtoReader b)
        {
            // Zero value for definite assignment only, not a fallback to Internal.
            AvatarSource r = new AvatarSource();
            int d = b.ReadInt32();
            switch (d)
            {
                case 0:
                    r = AvatarSource.Internal;
                    break;
                case 1:
                    r = AvatarSource.External;
                    break;
                default:
                    // For example, 2 from the wire is rejected here with the type and the number.
                    b.ThrowEnumException(typeof (AvatarSource), d);
                    break;
            }
            return r;
        }

        /// <summary>
        /// Maps FrequentUpdateJob to wire numbers 0 to 9 in the order of the cases below, after the
        /// usual field-1 varint header. For example, UpdateClans goes out as 0x08 then 0x09, and
        /// UpdateAcceptedFriends and UpdateFriends stay apart as 7 and 8.
        /// </summary>
        private static void Write(FrequentUpdateJob a, ProtoWriter b)
        {
            // The header is written before the value is checked, so an unmapped job still leaves
            // the header in the writer before the exception.
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, b);
            switch (a)
            {
                case FrequentUpdateJob.SpawnScoutTargets:
                    ProtoWriter.WriteInt32(0, b);
                    break;
                case FrequentUpdateJob.UpdateScouts:
                    ProtoWriter.WriteInt32(1, b);
                    break;
                case FrequentUpdateJob.FetchMessages:
                    ProtoWriter.WriteInt32(2, b);
                    break;
                case FrequentUpdateJob.UpdateSpecialOfferEnvironment:
                    ProtoWriter.WriteInt32(3, b);
                    break;
                case FrequentUpdateJob.FetchEventCompetitors:
                    ProtoWriter.WriteInt32(4, b);
                    break;
                case FrequentUpdateJob.UpdateEventCollectibles:
                    ProtoWriter.WriteInt32(5, b);
                    break;
                case FrequentUpdateJob.FetchLeagueCompetitors:
                    ProtoWriter.WriteInt32(6, b);
                    break;
                case FrequentUpdateJob.UpdateAcceptedFriends:
                    ProtoWriter.WriteInt32(7, b);
                    break;
                case FrequentUpdateJob.UpdateFriends:
                    ProtoWriter.WriteInt32(8, b);
                    break;
                case FrequentUpdateJob.UpdateClans:
                    ProtoWriter.WriteInt32(9, b);
                    break;
                default:
                    // Any FrequentUpdateJob other than the ten mapped here throws rather than
                    // being written under another job's number.
                    ProtoWriter.ThrowEnumException(b, a);
                    break;
            }
        }
    }
}
