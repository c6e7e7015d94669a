/*
 * Converts clan request DTOs to and from the protobuf wire format by hand, through static Read and
 * Write overloads picked by parameter type on a TypeModel subclass. Each Read loops over field
 * headers until the reader reports the end of the message and switches on the field number. It
 * creates the target object on first need, registers it with NoteObject and skips any field number
 * it does not know. Each Write first rejects subclasses, then emits fields in ascending number
 * order, leaving out null strings and lists, zero integers and enums whose underlying value is
 * zero. Enum members travel as fixed int32 wire values, translated by explicit switches in both
 * directions, and nested banners are framed with StartSubItem and EndSubItem around a call to the
 * ClanBanner overload.
 */
namespace PELVAVIO.Shared.Models
{
    using Chimera.Library.Components.DotNet;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using System;
    using System.Collections.Generic;
    using PELVAVIO.Shared.vLatest;
    using PELVAVIO.Shared.vLatest.DTO.Clan;
    using PELVAVIO.Shared.vLatest.Generic;

    public sealed partial class Serialization : TypeModel
    {
        #region Read
        /// <summary>
        /// Reads a ChangeClanMemberRoleRequestDTO, where field 1 is MemberId and field 2 is
        /// NewMemberRole as an int32 from 0 to 3. When obj is passed in, incoming fields merge into
        /// it. When obj is null, an instance is created on the first field or, for an empty
        /// message, after the loop, so the result is never null.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            // local receives the decoded role in the inner switch and is copied to NewMemberRole
            // once the switch ends.
            ClanTitle local;
            int num;
            // ReadFieldHeader returns 0 at the end of the message or of the enclosing sub-item,
            // which ends the loop; positive results are field numbers.
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The object is created lazily in every branch so that a caller-supplied
                        // instance is reused. NoteObject registers a new instance with the reader
                        // before its fields are filled, which protobuf-net uses for reference
                        // tracking.
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        // Field 1 is read as a length-prefixed UTF-8 string.
                        string str = reader.ReadString();
                        // A null result leaves MemberId as it was instead of clearing it.
                        if (str != null)
                        {
                            obj.MemberId = str;
                        }
                        break;

                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        // The value is read as a plain int32 varint and then translated rather
                        // than cast, so only the four listed numbers are accepted.
                        int value = reader.ReadInt32();
                        // Wire values map to roles as 0 Member, 1 Officer, 2 CoLeader and 3
                        // Leader; for example, a 2 on the wire sets NewMemberRole to CoLeader.
                        switch (value)
                        {
                            case 0:
                                local = ClanTitle.Member;
                                break;

                            case 1:
                                local = ClanTitle.Officer;
                                break;

                            case 2:
                                local = ClanTitle.CoLeader;
                                break;

                            case 3:
                                local = ClanTitle.Leader;
                                break;

                            // Any value outside 0 to 3, such as 4 or -1, aborts the read through
                            // ThrowEnumException before NewMemberRole is assigned.
                            default:
                                reader.ThrowEnumException(typeof(ClanTitle), value);
                                local = ClanTitle.Member;
                                break;
                        }
                        obj.NewMemberRole = local;
                        break;

                    // Unknown field numbers are consumed with SkipField so that messages carrying
                    // extra fields still decode. The object is still created, so a message holding
                    // only unknown fields yields an instance.
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            // obj is null here only when the caller passed null and the message held no fields at
            // all; an empty instance is returned in that case.
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO local3 = new PELVAVIO.Shared.vLatest.DTO.Clan.ChangeClanMemberRoleRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local3, reader);
                obj = local3;
            }
            return obj;
        }
        /// <summary>
        /// Reads a CreateNewClanRequestDTO from fields 1 ClanName, 2 ClanDescription, 3 JoinType, 4
        /// JoinLevelRequirement and 5 Banner. It follows the same lazy creation,
        /// merge-into-passed-object and skip-unknown rules as the other Read overloads.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            ClanJoinType local;
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                // str is shared by the two string cases below.
                string str;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        str = reader.ReadString();
                        // Null strings are not assigned, so a missing or null ClanName keeps the
                        // instance's current value.
                        if (str != null)
                        {
                            obj.ClanName = str;
                        }
                        break;

                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        str = reader.ReadString();
                        if (str != null)
                        {
                            obj.ClanDescription = str;
                        }
                        break;

                    case 3:
                        // num2 holds the raw join type number, used both for the switch and for
                        // the value passed to ThrowEnumException.
                        int num2;
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        num2 = reader.ReadInt32();
                        // JoinType wire values are 0 Anyone, 1 Invitation, 2 Request and 3 Nobody;
                        // for example, a 3 on the wire sets Nobody.
                        switch (num2)
                        {
                            case 0:
                                local = ClanJoinType.Anyone;
                                break;

                            case 1:
                                local = ClanJoinType.Invitation;
                                break;

                            case 2:
                                local = ClanJoinType.Request;
                                break;

                            case 3:
                                local = ClanJoinType.Nobody;
                                break;

                            default:
                                // Unknown join types fail the read rather than falling back. Anyone
                                // on the next line only satisfies definite assignment.
                                reader.ThrowEnumException(typeof(ClanJoinType), num2);
                                local = ClanJoinType.Anyone;
                                break;
                        }
                        obj.JoinType = local;
                        break;

                    case 4:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO local4 = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(local4, reader);
                            obj = local4;
                        }
                        // JoinLevelRequirement is taken as any int32 with no range check here,
                        // negatives included.
                        int num3 = reader.ReadInt32();
                        obj.JoinLevelRequirement = num3;
                        break;

                    case 5:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO local5 = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(local5, reader);
                            obj = local5;
                        }
                        // The current Banner is handed to the nested read, so banner fields merge
                        // into an existing object rather than starting from scratch.
                        ClanBanner banner = obj.Banner;
                        // StartSubItem reads the length prefix of the nested message and limits
                        // the reader to it, so the nested header loop stops at the banner's end.
                        // EndSubItem must follow to return the reader to the outer message.
                        SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        // This resolves to the ClanBanner overload of Read in this class, chosen
                        // by the declared type of banner.
                        ClanBanner banner2 = Read(banner, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        ClanBanner banner3 = banner2;
                        // Banner is replaced only by a non-null result.
                        if (banner3 != null)
                        {
                            obj.Banner = banner3;
                        }
                        break;
                    }
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO local2 = new PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local2, reader);
                obj = local2;
            }
            return obj;
        }
        /// <summary>
        /// Reads an EditClanDataRequestDTO with fields 1 NewClanDescription, 2 NewJoinType, 3
        /// NewJoinLevelRequirement and 4 NewBanner. The numbering differs from the create request,
        /// which has a name field first, so bytes of one type decode wrongly as the other.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            ClanJoinType local;
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                string str;
                switch (num)
                {
                    case 1:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        str = reader.ReadString();
                        if (str != null)
                        {
                            obj.NewClanDescription = str;
                        }
                        break;

                    case 2:
                    {
                        int num2;
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        num2 = reader.ReadInt32();
                        // Uses the same 0 to 3 join type mapping as the create request; an unknown
                        // value throws before NewJoinType is touched.
                        switch (num2)
                        {
                            case 0:
                                local = ClanJoinType.Anyone;
                                break;

                            case 1:
                                local = ClanJoinType.Invitation;
                                break;

                            case 2:
                                local = ClanJoinType.Request;
                                break;

                            case 3:
                                local = ClanJoinType.Nobody;
                                break;

                            default:
                                reader.ThrowEnumException(typeof(ClanJoinType), num2);
                                local = ClanJoinType.Anyone;
                                break;
                        }
                        obj.NewJoinType = local;
                        break;
                    }
                    case 3:
                    {
                        int num3;
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO local5 = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(local5, reader);
                            obj = local5;
                        }
                        num3 = reader.ReadInt32();
                        // The value is stored as read. A message without field 3 leaves
                        // NewJoinLevelRequirement at the instance's current value, which is what
                        // happens to a zero that the writer skipped.
                        obj.NewJoinLevelRequirement = num3;
                        break;
                    }
                    case 4:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO local6 = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(local6, reader);
                            obj = local6;
                        }
                        // The existing NewBanner becomes the merge target for the nested message,
                        // framed the same way as the create request's banner.
                        ClanBanner newBanner = obj.NewBanner;
                        SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        ClanBanner banner2 = Read(newBanner, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        ClanBanner banner3 = banner2;
                        if (banner3 != null)
                        {
                            obj.NewBanner = banner3;
                        }
                        break;
                    }
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO local2 = new PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local2, reader);
                obj = local2;
            }
            return obj;
        }
        /// <summary>
        /// Reads a FetchPlayerClanDataRequestDTO, which has no known fields. Every field present is
        /// skipped, and the result is the passed-in instance or a fresh one, with nothing set from
        /// the stream.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            // No switch is needed here because no field number is recognised.
            while (reader.ReadFieldHeader() > 0)
            {
                if (obj == null)
                {
                    PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO local2 = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO();
                    global::ProtoBuf.ProtoReader.NoteObject(local2, reader);
                    obj = local2;
                }
                reader.SkipField();
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO local = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local, reader);
                obj = local;
            }
            return obj;
        }
        /// <summary>
        /// Reads a FetchRankedClansRequestDTO with field 1 FetchMethod and field 2 FetchAmount.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            ClanRankingFetchMethod local;
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        int value = reader.ReadInt32();
                        // The raw int32 is translated, not cast: 0 becomes TopRanked and 1 becomes
                        // YourRank.
                        switch (value)
                        {
                            case 0:
                                local = ClanRankingFetchMethod.TopRanked;
                                break;

                            case 1:
                                local = ClanRankingFetchMethod.YourRank;
                                break;

                            default:
                                // Only 0 (TopRanked) and 1 (YourRank) are accepted, and any other int, such
                                // as 2, throws here.
                                reader.ThrowEnumException(typeof(ClanRankingFetchMethod), value);
                                local = ClanRankingFetchMethod.TopRanked;
                                break;
                        }
                        obj.FetchMethod = local;
                        break;
                    }
                    case 2:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        int num2 = reader.ReadInt32();
                        // FetchAmount is stored without bounds checking, so zero, negative or very
                        // large counts pass through unchanged.
                        obj.FetchAmount = num2;
                        break;

                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO local3 = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local3, reader);
                obj = local3;
            }
            return obj;
        }
        /// <summary>
        /// Reads a FetchSpecificClansRequestDTO whose only known field, 1, is a repeated string
        /// ClanIds.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        // clanIds is either the existing list, which is appended to, or a new
                        // list. list2 remembers the original so that the property is written only
                        // when a new list was made.
                        List<string> clanIds = obj.ClanIds;
                        List<string> list2 = clanIds;
                        if (clanIds == null)
                        {
                            clanIds = new List<string>();
                        }
                        // FieldNumber holds the number of the header just read. TryReadFieldHeader
                        // consumes the next header only when it repeats this number, so a run of
                        // consecutive entries is read in one pass and any other header is left for
                        // the outer loop.
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Example: with ClanIds null and the wire holding field 1 a then field
                            // 1 b, a new list [a, b] is filled and then assigned. With ClanIds
                            // already [x], the same input gives [x, a, b] in place.
                            clanIds.Add(reader.ReadString());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // list2 is non-null only when the list was created here.
                        list2 = (list2 == clanIds) ? null : clanIds;
                        if (list2 != null)
                        {
                            // Once assigned, later runs of field 1 separated by other fields find
                            // this list through ClanIds and append to it.
                            obj.ClanIds = list2;
                        }
                        break;
                    }
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO local2 = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local2, reader);
                obj = local2;
            }
            return obj;
        }
        /// <summary>
        /// Reads a FetchSpecificPublicClansRequestDTO with the same repeated-string layout and list
        /// handling as FetchSpecificClansRequestDTO. Nothing on the wire tells the two apart; only
        /// the overload the caller picks does.
        /// </summary>
        private static PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO Read(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO obj, global::ProtoBuf.ProtoReader reader)
        {
            int num;
            while ((num = reader.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                    {
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        List<string> clanIds = obj.ClanIds;
                        List<string> list2 = clanIds;
                        if (clanIds == null)
                        {
                            clanIds = new List<string>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            // Each repeated header carries one id, and ids are added in wire
                            // order.
                            clanIds.Add(reader.ReadString());
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        list2 = (list2 == clanIds) ? null : clanIds;
                        if (list2 != null)
                        {
                            obj.ClanIds = list2;
                        }
                        break;
                    }
                    default:
                        if (obj == null)
                        {
                            PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO instance = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO();
                            global::ProtoBuf.ProtoReader.NoteObject(instance, reader);
                            obj = instance;
                        }
                        reader.SkipField();
                        break;
                }
            }
            if (obj == null)
            {
                PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO local2 = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO();
                global::ProtoBuf.ProtoReader.NoteObject(local2, reader);
                obj = local2;
            }
            return obj;
        }
        #endregion

        #region Write
        /// <summary>
        /// Writes a CreateNewClanRequestDTO as fields 1 to 5 in order, the layout its Read overload
        /// expects. obj must not be null, since GetType is called on it first.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            // This is an exact type check, so an instance of a subclass is rejected by
            // ThrowUnexpectedSubtype rather than written as the base type.
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.CreateNewClanRequestDTO), obj.GetType());
            }
            string clanName = obj.ClanName;
            // Null strings are omitted entirely, and the reader then leaves ClanName untouched.
            if (clanName != null)
            {
                // Header 1 with wire type String tells the reader that a length-delimited value
                // follows.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(clanName, writer);
            }
            string clanDescription = obj.ClanDescription;
            if (clanDescription != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(clanDescription, writer);
            }
            ClanJoinType joinType = obj.JoinType;
            // Only a JoinType whose underlying value is nonzero is written. The header goes out
            // before the switch, so the switch must either write a value or throw.
            if (joinType != 0)
            {
                // Variant is the varint wire type, used here for both enums and ints.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                ClanJoinType type = joinType;
                // Each member is translated to the int32 that the reader maps back; for example,
                // Request goes out as 2 and reads back as Request.
                switch (type)
                {
                    case ClanJoinType.Anyone:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;

                    case ClanJoinType.Invitation:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;

                    case ClanJoinType.Request:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;

                    case ClanJoinType.Nobody:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;

                    // A value that is none of the four named members, such as an integer cast to
                    // ClanJoinType, makes the writer throw.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
                        break;
                }
            }
            int joinLevelRequirement = obj.JoinLevelRequirement;
            // Zero is omitted, so reading it back leaves JoinLevelRequirement at the target
            // instance's value. A negative number is written as an int32 varint, which takes ten
            // bytes in protobuf encoding.
            if (joinLevelRequirement != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(joinLevelRequirement, writer);
            }
            ClanBanner banner = obj.Banner;
            if (banner != null)
            {
                // StartSubItem opens the length-delimited frame and EndSubItem closes it by
                // recording the banner's length. The ClanBanner overload writes the fields in
                // between, so the three calls must stay paired in this order.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(banner, writer);
                Write(banner, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Writes an EditClanDataRequestDTO as fields 1 to 4, matching the numbering its Read
        /// overload uses.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.EditClanDataRequestDTO), obj.GetType());
            }
            string newClanDescription = obj.NewClanDescription;
            if (newClanDescription != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(newClanDescription, writer);
            }
            ClanJoinType newJoinType = obj.NewJoinType;
            // Follows the same skip-on-zero rule and member-to-wire mapping as the create
            // request's JoinType.
            if (newJoinType != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                ClanJoinType type = newJoinType;
                switch (type)
                {
                    case ClanJoinType.Anyone:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;

                    case ClanJoinType.Invitation:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;

                    case ClanJoinType.Request:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;

                    case ClanJoinType.Nobody:
                        global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                        break;

                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, type);
                        break;
                }
            }
            int newJoinLevelRequirement = obj.NewJoinLevelRequirement;
            // A zero requirement is not written, so the reader sees no field 3.
            if (newJoinLevelRequirement != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(newJoinLevelRequirement, writer);
            }
            ClanBanner newBanner = obj.NewBanner;
            if (newBanner != null)
            {
                // The banner is framed as in the create request, under field 4 instead of 5.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(newBanner, writer);
                Write(newBanner, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        /// <summary>
        /// Writes nothing after the type check, so the message is empty. Its Read overload accepts
        /// this by returning an instance with no fields set.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchPlayerClanDataRequestDTO), obj.GetType());
            }
        }
        /// <summary>
        /// Writes FetchMethod as field 1 and FetchAmount as field 2.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchRankedClansRequestDTO), obj.GetType());
            }
            ClanRankingFetchMethod fetchMethod = obj.FetchMethod;
            // A method whose underlying value is zero is omitted. The other members map to 0 for
            // TopRanked and 1 for YourRank, matching the reader.
            if (fetchMethod != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                ClanRankingFetchMethod method = fetchMethod;
                switch (method)
                {
                    case ClanRankingFetchMethod.TopRanked:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;

                    case ClanRankingFetchMethod.YourRank:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;

                    default:
                        // Any value other than the two named members throws here.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, method);
                        break;
                }
            }
            int fetchAmount = obj.FetchAmount;
            // A zero FetchAmount is left off, so the reader sees no field 2 and keeps the target's
            // value.
            if (fetchAmount != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                global::ProtoBuf.ProtoWriter.WriteInt32(fetchAmount, writer);
            }
        }
        /// <summary>
        /// Writes ClanIds as repeated field 1, with no enclosing length prefix.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificClansRequestDTO), obj.GetType());
            }
            List<string> clanIds = obj.ClanIds;
            // A null list writes nothing, and so does an empty one. On read, both arrive as no
            // field 1, and ClanIds is left as the target had it.
            if (clanIds != null)
            {
                List<string> list2 = clanIds;
                // Each entry gets its own header, so a list [a, b] becomes two field 1 records,
                // which the reader's TryReadFieldHeader loop collects back into one list in the
                // same order.
                foreach (string str in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(str, writer);
                }
            }
        }
        /// <summary>
        /// Uses the same repeated field 1 layout and null handling as the
        /// FetchSpecificClansRequestDTO writer.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansRequestDTO), obj.GetType());
            }
            List<string> clanIds = obj.ClanIds;
            if (clanIds != null)
            {
                List<string> list2 = clanIds;
                foreach (string str in list2)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(str, writer);
                }
            }
        }
        /// <summary>
        /// Writes a FetchSpecificPublicClansFilteredRequestDTO, with SearchFilterRule as field 1
        /// and Filter as field 2.
        /// </summary>
        private static void Write(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO obj, global::ProtoBuf.ProtoWriter writer)
        {
            if (obj.GetType() != typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO), obj.GetType());
            }
            ClanSearchFilterRule searchFilterRule = obj.SearchFilterRule;
            // StartsWithIgnoreCase, ContainsIgnoreCase and EqualsIgnoreCase go out as wire 0, 1 and 2. A rule whose
            // underlying value is zero is not written.
            if (searchFilterRule != 0)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                ClanSearchFilterRule rule = searchFilterRule;
                switch (rule)
                {
                    case ClanSearchFilterRule.StartsWithIgnoreCase:
                        global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                        break;

                    case ClanSearchFilterRule.ContainsIgnoreCase:
                        global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                        break;

                    case ClanSearchFilterRule.EqualsIgnoreCase:
                        global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                        break;

                    // Any value outside the three named rules makes the writer throw.
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, rule);
                        break;
                }
            }
            string filter = obj.Filter;
            // A null Filter is omitted, so a reader would see no field 2.
            if (filter != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.ProtoWriter.WriteString(filter, writer);
            }
        }
        #endregion
    }
}
