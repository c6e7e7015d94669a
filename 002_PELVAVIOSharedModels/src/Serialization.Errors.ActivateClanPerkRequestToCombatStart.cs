namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes ActivateClanPerkRequestError as a one-field message: field 1, varint, holding the
        /// member's numeric value. Every Write/Read enum pair in this class follows this pattern,
        /// and Read accepts exactly the numbers Write emits.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            // The header goes out before the value is checked. When the default case throws, this
            // header is already in the output with no value after it.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            // Matching on the int value means a new enum member needs a case here and in Read.
            // Without both, Write throws for that member and Read rejects its number.
            switch ((int)writeEnum)
            {
                // The number on the wire is the member's underlying value, so renumbering a member
                // changes its meaning for any peer built against the old numbers. For example, a
                // value of 3 goes out as bytes 0x08 0x03: 0x08 is field 1 shifted left by three
                // with wire type 0. A negative value would take ten bytes as a varint.
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency, dest); break;
                // Any number that is not a listed member ends here and throws, including a
                // combined or out-of-range cast.
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Reads only the varint value; no field header is read here. readEnum is not consulted, so
        /// the result depends only on the number in the stream.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NoClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkNotAvailable;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.PerkAlreadyActive;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.MissingBalancing;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughCurrency;
                // An unknown number throws instead of passing through as a raw cast. A newer error
                // code from a peer therefore fails the read rather than giving back an unnamed
                // value.
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError), num); break;
            }
            // ThrowEnumException does not return, but the C# compiler cannot see that. This return
            // is needed only for definite return and is never reached with a result.
            return default;
        }
        /// <summary>
        /// Same layout for CreateClanRequestError, with five known members, from None to
        /// InvalidClanName.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Accepts only the five numbers Write can emit. Any other number throws.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.SameNameExists;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotUnlockedClanCreation;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.AlreadyInClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.InvalidClanName;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// EditClanRequestError has ten known members. This switch and the one in Read must list
        /// the same ten, or a value that writes cleanly will fail to read.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Reads a bare varint with no header, like the other enum readers. Numbers outside the ten
        /// members throw.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotUnlockedClanCreation;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToEdit;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NoClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotMemberInClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.InvalidLevelRange;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotRoleToChangeOtherRole;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.MemberToEditNotInClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.UploadError;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ServerError;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// ClanRequestError has only None and NoClan. Any other value fails in both directions.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Only the two numbers for None and NoClan are accepted.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NoClan;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// FetchClanRequestError is in the Generic namespace but uses the same field-1 varint
        /// layout as the clan request errors.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Accepts the three listed numbers. Exception here is an enum member, not a thrown
        /// exception.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError Read(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.Exception;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// JoinClanRequestError has nine known members. Adding one means adding a case here and in
        /// Read.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Numbers outside the nine members throw rather than mapping to Exception.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotUnlockedClanCreation;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NoValidClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.MemberInOtherClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.JoinRequirementFailed;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanAlreadyFull;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.WrongJoinType;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.AlreadyJoined;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.Exception;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// LeaveClanRequestError has four known members.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Only the four listed numbers are accepted.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsNotInClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.IsClanLeader;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.ServerError;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError), num); break;
            }
            return default;
        }
        /// <summary>
        /// CombatEndError has five known members, sent as field 1 varint.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Numbers outside the five members throw.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidBattleOutcome;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.AddLootFailed;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidVIPLevel;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.InvalidTemplate;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError), num); break;
            }
            return default;
        }
        /// <summary>
        /// CombatStartError has six known members. The cases must match the Read switch one for
        /// one.
        /// </summary>
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        /// <summary>
        /// Only the six listed numbers are accepted. Any other number throws before a value is
        /// returned.
        /// </summary>
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.None;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGetBattleTemplate;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GenerateLootFailed;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.InvalidFlockers;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.CombatStartRequirementFailed;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.UnableToGenerateWave;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError), num); break;
            }
            return default;
        }
        /// <summary>
        /// Writes the pair as field 1 for the key and one length-delimited field 2 for each list
        /// item. Read relies on this layout.
        /// </summary>
        private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> decorated, global::ProtoBuf.ProtoWriter dest)
        {
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> value;
            string key = decorated.Key;
            // A null key writes nothing, and Read then keeps whatever key its incoming pair had. A
            // null key and a missing key look the same on the wire.
            if (key != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            value = decorated.Value;
            // A null list and an empty list both write no field 2, so they give identical bytes.
            // For example, ("a", empty list) and ("a", null) cannot be told apart when read.
            if (value != null)
            {
                foreach (global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer item in value)
                {
                    // WireType.String means length-delimited here. Each item is framed with its
                    // byte length so Read can bound it.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    // The token ties the length prefix to this item. StartSubItem and EndSubItem
                    // must enclose exactly this item's fields, and nested sub-items must end in
                    // the reverse order from how they started.
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, dest);
                }
            }
        }
        /// <summary>
        /// Rebuilds the pair from one length-bounded sub-message. The incoming pair gives the
        /// starting key and list. A KeyValuePair cannot be changed in place, so a new pair is
        /// returned at the end. When the incoming list is not null, decoded items are appended to
        /// that same list instance, so a caller passing a filled pair sees its own list grow.
        /// </summary>
        private static global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> Read(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> value, global::ProtoBuf.ProtoReader source)
        {
            int field;
            string key = value.Key;
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> value2 = value.Value;
            // ReadFieldHeader returns 0 at the end of the current sub-message or stream, which
            // ends the loop. Fields may arrive in any order and may repeat.
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        string text = source.ReadString();
                        // A null string keeps the previous key, so a pair with no field 1 keeps
                        // value.Key. When field 1 appears more than once, the last one wins.
                        if (text != null)
                        {
                            key = text;
                        }
                        break;
                    case 2:
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> list = value2;
                        // The list is created only when the first item arrives. An empty list
                        // gives no field 2 on the wire, so it reads back as the incoming list,
                        // which is null for a default pair, and not as an empty list.
                        if (value2 == null)
                        {
                            value2 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>();
                        }
                        // Write sends each item as its own field-2 entry. Keeping the field number
                        // lets the inner loop take a run of them without going back through the
                        // outer switch.
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            // StartSubItem bounds the reader to the item's length prefix, so the
                            // item's own field loop stops at the item's end. EndSubItem must
                            // follow before the next header is read, to restore the outer bound.
                            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // Passing null makes each entry decode into a new LootDropContainer
                            // instead of merging into an earlier item.
                            global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer item = global::PELVAVIO.Shared.Models.Serialization.Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                            value2.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        // list2 is non-null only when the list was created above. In both cases
                        // value2 ends as the list that received the items.
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> list2 = ((list != value2) ? value2 : null);
                        if (list2 != null)
                        {
                            value2 = list2;
                        }
                        break;
                    default:
                        // Unknown field numbers are skipped, so a pair that carries extra fields
                        // still reads.
                        source.SkipField();
                        break;
                }
            }
            // The key and list are both taken from what was decoded or carried over. A stream with
            // neither field gives back the incoming pair's key and list unchanged.
            value = new global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>>(key, value2);
            return value;
        }
    }
}
