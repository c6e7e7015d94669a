/*
 * Reads and writes protobuf wire data for clan, combat and scores request objects, using static
 * Read and Write overload pairs on the partial Serialization type model. Each Write first rejects
 * subclasses. It then emits only fields holding a non-default value (non-null strings and lists,
 * non-zero integers, join types other than Anyone), each under a fixed field number. Each Read
 * loops over field headers until the reader returns zero, fills members by field number and skips
 * unknown numbers. It creates the target lazily and registers it with NoteObject, so a caller can
 * pass an existing instance to merge into, or null to get a new one. Nested data and packed
 * integer lists are bracketed by sub-item tokens, which must be opened and closed in pairs on the
 * same reader or writer.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
namespace PELVAVIO.Shared.Models
{
  public sealed partial class Serialization : TypeModel
  {
    /// <summary>
    /// Decodes field 1 as the search filter rule and field 2 as the filter text. When value is
    /// non-null, only fields present on the wire overwrite its members, so the call merges into the
    /// given object.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO value,
      ProtoReader source)
    {
      // Holds the enum's default value until field 1 is decoded. It is copied to SearchFilterRule
      // only inside case 1, so a message without field 1 leaves the property as the constructor
      // set it.
      PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule clanSearchFilterRule = new PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule();
      int field;
      // ReadFieldHeader returns zero at the end of the message or the current sub-item, which ends
      // the loop. Fields are handled in whatever order they arrive, and a later duplicate
      // overwrites an earlier one.
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            // The object is created only when the first field arrives. Registering it with
            // NoteObject lets the reader's reference tracking point at this instance before its
            // members are filled.
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO()), source);
            // Wire numbers map to members by position: 0 to StartsWithIgnoreCase, 1 to
            // ContainsIgnoreCase, 2 to EqualsIgnoreCase. A value such as 5 reaches the default
            // case and ThrowEnumException throws, so SearchFilterRule is never assigned.
            int ruleValue = source.ReadInt32();
            switch (ruleValue)
            {
              case 0:
                clanSearchFilterRule = PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule.StartsWithIgnoreCase;
                break;
              case 1:
                clanSearchFilterRule = PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule.ContainsIgnoreCase;
                break;
              case 2:
                clanSearchFilterRule = PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule.EqualsIgnoreCase;
                break;
              default:
                source.ThrowEnumException(typeof (PELVAVIO.Shared.vLatest.Generic.ClanSearchFilterRule), ruleValue);
                break;
            }
            value.SearchFilterRule = clanSearchFilterRule;
            continue;
          case 2:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO()), source);
            string str = source.ReadString();
            // A null result leaves Filter as it was, so a merge into an existing object keeps the
            // old text.
            if (str != null)
            {
              value.Filter = str;
              continue;
            }
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO()), source);
            // Any other field number is consumed whatever its wire type and then discarded, so the
            // loop can carry on with the next header.
            source.SkipField();
            continue;
        }
      }
      // An empty message reads no header, so creation falls to this step and the caller always
      // receives an object.
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.FetchSpecificPublicClansFilteredRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// The request has no serialized members, so after the type check nothing is written and the
    /// message body is empty.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO value,
      ProtoWriter dest)
    {
      // Only the exact declared type passes. An instance of a derived type throws here instead of
      // being written with only the base type's members.
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO), value.GetType());
    }
    /// <summary>
    /// Every incoming field is skipped, so the result is either a fresh instance or the passed-in
    /// one left unchanged.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        if (value == null)
          ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO()), source);
        source.SkipField();
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.GetRecommendedClansRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Writes ClanId as field 1, a length-delimited string, and JoinType as field 2, a varint
    /// holding the enum's wire number.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO), value.GetType());
      string clanId = value.ClanId;
      // A null ClanId writes no field 1, and the reader then leaves ClanId as constructed.
      if (clanId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(clanId, dest);
      }
      PELVAVIO.Shared.vLatest.Generic.ClanJoinType joinType = value.JoinType;
      // JoinType Anyone is treated as absent and field 2 is not written. A reader that sees no field
      // 2 leaves JoinType as the constructor left it.
      if (joinType == PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Anyone)
        return;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      // Invitation is written as 1, Request as 2 and Nobody as 3, matching the numbers the reader
      // below maps back. An enum value outside these members reaches ThrowEnumException.
      switch (joinType)
      {
        case PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Anyone:
          ProtoWriter.WriteInt32(0, dest);
          break;
        case PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Invitation:
          ProtoWriter.WriteInt32(1, dest);
          break;
        case PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Request:
          ProtoWriter.WriteInt32(2, dest);
          break;
        case PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Nobody:
          ProtoWriter.WriteInt32(3, dest);
          break;
        default:
          ProtoWriter.ThrowEnumException(dest, (object) joinType);
          break;
      }
    }
    /// <summary>
    /// Decodes field 1 as ClanId and field 2 as JoinType. An unknown field number is skipped, and
    /// an absent field keeps the member's current value.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO value,
      ProtoReader source)
    {
      // This holds the enum's zero value, Anyone, until field 2 is read. A number outside 0..3
      // throws before JoinType is assigned.
      PELVAVIO.Shared.vLatest.Generic.ClanJoinType clanJoinType = new PELVAVIO.Shared.vLatest.Generic.ClanJoinType();
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO()), source);
            string str = source.ReadString();
            if (str != null)
            {
              value.ClanId = str;
              continue;
            }
            continue;
          case 2:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO()), source);
            // Example: a wire value of 3 selects Nobody and is stored in JoinType, while a wire
            // value of 7 throws before any assignment.
            int joinTypeValue = source.ReadInt32();
            switch (joinTypeValue)
            {
              case 0:
                clanJoinType = PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Anyone;
                break;
              case 1:
                clanJoinType = PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Invitation;
                break;
              case 2:
                clanJoinType = PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Request;
                break;
              case 3:
                clanJoinType = PELVAVIO.Shared.vLatest.Generic.ClanJoinType.Nobody;
                break;
              default:
                source.ThrowEnumException(typeof (PELVAVIO.Shared.vLatest.Generic.ClanJoinType), joinTypeValue);
                break;
            }
            value.JoinType = clanJoinType;
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO()), source);
            source.SkipField();
            continue;
        }
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.JoinClanRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Writes only MemberIdToKick, as field 1 with a length-delimited string.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO), value.GetType());
      string memberIdToKick = value.MemberIdToKick;
      // When the id is null, the message is empty, and a reader leaves MemberIdToKick at its
      // constructed value.
      if (memberIdToKick == null)
        return;
      ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
      ProtoWriter.WriteString(memberIdToKick, dest);
    }
    /// <summary>
    /// Field 1 fills MemberIdToKick, and every other field number is skipped.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO()), source);
            string str = source.ReadString();
            if (str != null)
            {
              value.MemberIdToKick = str;
              continue;
            }
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO()), source);
            source.SkipField();
            continue;
        }
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.KickMemberRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// This request carries no members, so the exact-type check is the only work and the output
    /// body is empty.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO), value.GetType());
    }
    /// <summary>
    /// Any field on the wire is skipped. The returned object carries no data from the stream.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        if (value == null)
          ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO()), source);
        source.SkipField();
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Clan.LeaveCurrentClanRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Writes CombatStartData as field 1, an embedded message, and writes nothing when it is null.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO), value.GetType());
      PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject combatStartData = value.CombatStartData;
      if (combatStartData == null)
        return;
      // Embedded messages use the length-delimited wire type, the same one as strings, so the
      // reader can find where the nested data ends.
      ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
      // The token must go back to EndSubItem on the same writer after the nested Write, which
      // closes the length-delimited field around it. Writing other fields of this message between
      // the two calls would place them inside the sub-message.
      SubItemToken token = ProtoWriter.StartSubItem((object) combatStartData, dest);
      // Delegates to the CombatStartSharedDataObject overload in this partial class, which writes
      // the nested fields.
      Serialization.Write(combatStartData, dest);
      ProtoWriter.EndSubItem(token, dest);
    }
    /// <summary>
    /// Field 1 is read as a nested CombatStartSharedDataObject, and other field numbers are
    /// skipped.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO()), source);
            // Passing the current CombatStartData lets a repeated field 1 merge into the same
            // object instead of replacing it, in line with protobuf's rule for repeated embedded
            // messages.
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject combatStartData = value.CombatStartData;
            // StartSubItem limits the reader to the sub-message's bytes, so the nested Read's
            // header loop stops at that limit. EndSubItem then restores the outer message's bounds
            // and must be called with this token.
            SubItemToken token1 = ProtoReader.StartSubItem(source);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject sourceValue = Serialization.Read(combatStartData, source);
            ProtoReader.EndSubItem(token1, source);
            PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartSharedDataObject dataObjectToSet = sourceValue;
            // A null result keeps the existing CombatStartData. Otherwise the returned object,
            // which may be the merged instance itself, is stored.
            if (dataObjectToSet != null)
            {
              value.CombatStartData = dataObjectToSet;
              continue;
            }
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO()), source);
            source.SkipField();
            continue;
        }
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.CombatEndRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Writes six fields in number order: the strings MissionBalancingId, CoopPartner and
    /// CombatMap, the integer list FlockerUniqueIds, and the integers DifficultyLevel and
    /// HotspotId.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO), value.GetType());
      string missionBalancingId = value.MissionBalancingId;
      if (missionBalancingId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(missionBalancingId, dest);
      }
      List<int> flockerUniqueIds = value.FlockerUniqueIds;
      if (flockerUniqueIds != null)
      {
        // The list is written unpacked, with one header per element. For example, [5, 7] becomes
        // header 2, value 5, header 2, value 7. An empty or null list writes nothing, and the
        // reader then keeps whatever list the object already holds.
        foreach (int num in flockerUniqueIds)
        {
          ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
          ProtoWriter.WriteInt32(num, dest);
        }
      }
      int difficultyLevel = value.DifficultyLevel;
      // Zero is treated as absent and is not written, so a reader leaves DifficultyLevel at its
      // constructed value. The same applies to HotspotId below.
      if (difficultyLevel != 0)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(difficultyLevel, dest);
      }
      int hotspotId = value.HotspotId;
      if (hotspotId != 0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(hotspotId, dest);
      }
      string coopPartner = value.CoopPartner;
      if (coopPartner != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(coopPartner, dest);
      }
      string combatMap = value.CombatMap;
      if (combatMap == null)
        return;
      ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
      ProtoWriter.WriteString(combatMap, dest);
    }
    /// <summary>
    /// Decodes fields 1 to 6 into the matching members, accepting field 2 in both packed and
    /// unpacked form. Fields absent from the wire keep their current values.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            string str1 = source.ReadString();
            if (str1 != null)
            {
              value.MissionBalancingId = str1;
              continue;
            }
            continue;
          case 2:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            // New ids are appended to the object's existing list, and a new list is created only
            // when none is present.
            List<int> intList1 = value.FlockerUniqueIds;
            List<int> target1 = intList1;
            if (intList1 == null)
              target1 = new List<int>();
            // The WireType.String wire type means the packed form, with all ids inside one
            // length-delimited block. Any other wire type means unpacked varints, one per header.
            if (source.WireType != WireType.String)
            {
              // TryReadFieldHeader consumes the next header only if it carries this same field
              // number. With headers 2, 2, 3, ids 5 and 7 are read in one pass, and header 3 is
              // left for the outer loop's ReadFieldHeader.
              int hint = source.FieldNumber;
              do
              {
                target1.Add(source.ReadInt32());
              }
              while (source.TryReadFieldHeader(hint));
            }
            else
            {
              // Inside the packed block the varints sit back to back. HasSubValue reports false at
              // the block's end, and EndSubItem returns to the outer message.
              SubItemToken token = ProtoReader.StartSubItem(source);
              while (ProtoReader.HasSubValue(WireType.Variant, source))
                target1.Add(source.ReadInt32());
              ProtoReader.EndSubItem(token, source);
            }
            // When the ids were appended to the object's own list, the list is already in place
            // and no assignment is made. Only a list created here is stored in FlockerUniqueIds.
            List<int> intList2 = target1 == value.FlockerUniqueIds ? (List<int>) null : target1;
            if (intList2 != null)
            {
              value.FlockerUniqueIds = intList2;
              continue;
            }
            continue;
          case 3:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            // A zero read from the wire is still assigned, even though the writer above never
            // sends zero.
            int num1 = source.ReadInt32();
            value.DifficultyLevel = num1;
            continue;
          case 4:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            int num2 = source.ReadInt32();
            value.HotspotId = num2;
            continue;
          case 5:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            string str2 = source.ReadString();
            if (str2 != null)
            {
              value.CoopPartner = str2;
              continue;
            }
            continue;
          case 6:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            string str3 = source.ReadString();
            if (str3 != null)
            {
              value.CombatMap = str3;
              continue;
            }
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
            source.SkipField();
            continue;
        }
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.ExecuteAutoBattleRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Uses the same layout as the auto battle writer for fields 1 to 4 and 6. However, field 5
    /// here carries CombatTemplate, and CoopPartnerId moves to field 7, so the two messages are not
    /// interchangeable on the wire.
    /// </summary>
    private static void Write(
      PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO value,
      ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO), value.GetType());
      string missionBalancingId = value.MissionBalancingId;
      if (missionBalancingId != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(missionBalancingId, dest);
      }
      List<int> flockerUniqueIds = value.FlockerUniqueIds;
      if (flockerUniqueIds != null)
      {
        // Unpacked again: each id gets its own field 2 header, and an empty list produces no
        // output.
        foreach (int num in flockerUniqueIds)
        {
          ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
          ProtoWriter.WriteInt32(num, dest);
        }
      }
      int difficultyLevel = value.DifficultyLevel;
      if (difficultyLevel != 0)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
        ProtoWriter.WriteInt32(difficultyLevel, dest);
      }
      int hotspotId = value.HotspotId;
      if (hotspotId != 0)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
        ProtoWriter.WriteInt32(hotspotId, dest);
      }
      string combatTemplate = value.CombatTemplate;
      if (combatTemplate != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(combatTemplate, dest);
      }
      string combatMap = value.CombatMap;
      if (combatMap != null)
      {
        ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
        ProtoWriter.WriteString(combatMap, dest);
      }
      string coopPartnerId = value.CoopPartnerId;
      if (coopPartnerId == null)
        return;
      ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
      ProtoWriter.WriteString(coopPartnerId, dest);
    }
    /// <summary>
    /// Decodes fields 1 to 7, handling the list and integer fields the same way as the auto battle
    /// reader above.
    /// </summary>
    private static PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO Read(
      PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            string str1 = source.ReadString();
            if (str1 != null)
            {
              value.MissionBalancingId = str1;
              continue;
            }
            continue;
          case 2:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            List<int> intList1 = value.FlockerUniqueIds;
            List<int> target1 = intList1;
            if (intList1 == null)
              target1 = new List<int>();
            // Both encodings are accepted. Consecutive unpacked headers are drained by the
            // TryReadFieldHeader loop, and a packed block is read until HasSubValue reports its
            // end.
            if (source.WireType != WireType.String)
            {
              int hint = source.FieldNumber;
              do
              {
                target1.Add(source.ReadInt32());
              }
              while (source.TryReadFieldHeader(hint));
            }
            else
            {
              SubItemToken token = ProtoReader.StartSubItem(source);
              while (ProtoReader.HasSubValue(WireType.Variant, source))
                target1.Add(source.ReadInt32());
              ProtoReader.EndSubItem(token, source);
            }
            // Assigns only a list created in this step, since appended ids already live in the
            // object's own list.
            List<int> intList2 = target1 == value.FlockerUniqueIds ? (List<int>) null : target1;
            if (intList2 != null)
            {
              value.FlockerUniqueIds = intList2;
              continue;
            }
            continue;
          case 3:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            int num1 = source.ReadInt32();
            value.DifficultyLevel = num1;
            continue;
          case 4:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            int num2 = source.ReadInt32();
            value.HotspotId = num2;
            continue;
          case 5:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            string str2 = source.ReadString();
            if (str2 != null)
            {
              value.CombatTemplate = str2;
              continue;
            }
            continue;
          case 6:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            string str3 = source.ReadString();
            if (str3 != null)
            {
              value.CombatMap = str3;
              continue;
            }
            continue;
          // Field 7 is CoopPartnerId, and a null string from the reader leaves the current value
          // in place.
          case 7:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            string str4 = source.ReadString();
            if (str4 != null)
            {
              value.CoopPartnerId = str4;
              continue;
            }
            continue;
          default:
            if (value == null)
              ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
            source.SkipField();
            continue;
        }
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.vLatest.DTO.Combat.WaveSetupRequestDTO()), source);
      return value;
    }
    /// <summary>
    /// Writes no members, so the output is an empty message once the exact-type check passes.
    /// </summary>
    private static void Write(PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO value, ProtoWriter dest)
    {
      if (value.GetType() != typeof (PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO))
        TypeModel.ThrowUnexpectedSubtype(typeof (PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO), value.GetType());
    }
    /// <summary>
    /// Skips every incoming field and returns the given or newly created instance without changes.
    /// </summary>
    private static PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO Read(
      PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO value,
      ProtoReader source)
    {
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        if (value == null)
          ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO()), source);
        source.SkipField();
      }
      if (value == null)
        ProtoReader.NoteObject((object) (value = new PELVAVIO.Shared.DTO.Debug.ScoresRequestDTO()), source);
      return value;
    }
  }
}
