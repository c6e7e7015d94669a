namespace PELVAVIO.Shared.Models
{
    public sealed partial class Serialization : global::ProtoBuf.Meta.TypeModel
    {
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkDoesNotExist: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkDoesNotExist, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkNotValidClass: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkNotValidClass, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughSkillPoints: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughSkillPoints, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkEffectNotFound: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkEffectNotFound, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkDoesNotExist: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkDoesNotExist;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkNotValidClass: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkNotValidClass;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughSkillPoints: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.NotEnoughSkillPoints;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkEffectNotFound: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError.ClanPerkEffectNotFound;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ActivateClanPerkRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotEnoughFundsInPELVAVIOAccount: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotEnoughFundsInPELVAVIOAccount, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameRegexFail: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameRegexFail, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameAlreadyTaken: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameAlreadyTaken, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotEnoughFundsInPELVAVIOAccount: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.NotEnoughFundsInPELVAVIOAccount;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameRegexFail: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameRegexFail;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameAlreadyTaken: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError.ClanNameAlreadyTaken;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.CreateClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameRegexFail: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameRegexFail, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameAlreadyTaken: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameAlreadyTaken, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanUrlRegexFail: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanUrlRegexFail, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotAllowedToEditClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotAllowedToEditClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDoesNotExist: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDoesNotExist, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDescriptionRegexFail: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDescriptionRegexFail, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameRegexFail: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameRegexFail;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameAlreadyTaken: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanNameAlreadyTaken;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanUrlRegexFail: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanUrlRegexFail;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotAllowedToEditClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.NotAllowedToEditClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDoesNotExist: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDoesNotExist;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDescriptionRegexFail: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError.ClanDescriptionRegexFail;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.EditClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.RequestFrequencyExceeded, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError.RequestFrequencyExceeded;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.ClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanUrlEmpty: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanUrlEmpty, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError Read(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanNotFound;
                case (int)global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanUrlEmpty: return global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError.ClanUrlEmpty;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.Generic.FetchClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanDoesNotExist: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanDoesNotExist, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerAlreadyHasClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerAlreadyHasClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsFull: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsFull, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsInvitationalOnly: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsInvitationalOnly, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerLevelTooLow: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerLevelTooLow, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerIsBannedFromClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerIsBannedFromClan, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanApplicationAlreadyPending: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanApplicationAlreadyPending, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanDoesNotExist: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanDoesNotExist;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerAlreadyHasClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerAlreadyHasClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsFull: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsFull;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsInvitationalOnly: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanIsInvitationalOnly;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerLevelTooLow: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerLevelTooLow;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerIsBannedFromClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.PlayerIsBannedFromClan;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanApplicationAlreadyPending: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError.ClanApplicationAlreadyPending;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.JoinClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.PlayerHasNoClan: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.PlayerHasNoClan, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.PlayerHasNoClan: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError.PlayerHasNoClan;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan.LeaveClanRequestError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.CombatInstanceIsUnjoinable: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.CombatInstanceIsUnjoinable, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.ServerCombatDoesNotExist: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.ServerCombatDoesNotExist, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.YouAreNotJoinedToServerCombatInstance: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.YouAreNotJoinedToServerCombatInstance, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.CombatInstanceIsUnjoinable: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.CombatInstanceIsUnjoinable;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.ServerCombatDoesNotExist: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.ServerCombatDoesNotExist;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.YouAreNotJoinedToServerCombatInstance: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError.YouAreNotJoinedToServerCombatInstance;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatEndError), num); break;
            }
            return default;
        }
        private static void Write(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError writeEnum, global::ProtoBuf.ProtoWriter dest)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            switch ((int)writeEnum)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.NotLoggedIn: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.NotLoggedIn, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.RequestFrequencyExceeded: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.RequestFrequencyExceeded, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatAlreadyInProgress: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatAlreadyInProgress, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatMustBeJoinedFromClient: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatMustBeJoinedFromClient, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GameDataOutOfBalance: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GameDataOutOfBalance, dest); break;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.YouDoNotHaveEnoughCurrencyForThisType: global::ProtoBuf.ProtoWriter.WriteInt32((int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.YouDoNotHaveEnoughCurrencyForThisType, dest); break;
                default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, writeEnum); break;
            }
        }
        private static global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError Read(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError readEnum, global::ProtoBuf.ProtoReader source)
        {
            int num = source.ReadInt32();
            switch (num)
            {
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.NotLoggedIn: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.NotLoggedIn;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.RequestFrequencyExceeded: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.RequestFrequencyExceeded;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatAlreadyInProgress: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatAlreadyInProgress;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatMustBeJoinedFromClient: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.ServerCombatMustBeJoinedFromClient;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GameDataOutOfBalance: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.GameDataOutOfBalance;
                case (int)global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.YouDoNotHaveEnoughCurrencyForThisType: return global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError.YouDoNotHaveEnoughCurrencyForThisType;
                default: source.ThrowEnumException(typeof(global::PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat.CombatStartError), num); break;
            }
            return default;
        }
        private static void Write(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> decorated, global::ProtoBuf.ProtoWriter dest)
        {
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> value;
            string key = decorated.Key;
            if (key != null)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(key, dest);
            }
            value = decorated.Value;
            if (value != null)
            {
                foreach (global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer item in value)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    global::PELVAVIO.Shared.Models.Serialization.Write(item, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(subItemToken, dest);
                }
            }
        }
        private static global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> Read(global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>> value, global::ProtoBuf.ProtoReader source)
        {
            int field;
            string key = value.Key;
            global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> value2 = value.Value;
            while ((field = source.ReadFieldHeader()) > 0)
            {
                switch (field)
                {
                    case 1:
                        string text = source.ReadString();
                        if (text != null)
                        {
                            key = text;
                        }
                        break;
                    case 2:
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> list = value2;
                        if (value2 == null)
                        {
                            value2 = new global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>();
                        }
                        int fieldNumber = source.FieldNumber;
                        do
                        {
                            global::ProtoBuf.SubItemToken subItemToken = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer item = global::PELVAVIO.Shared.Models.Serialization.Read((global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(subItemToken, source);
                            value2.Add(item);
                        }
                        while (source.TryReadFieldHeader(fieldNumber));
                        global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer> list2 = ((list != value2) ? value2 : null);
                        if (list2 != null)
                        {
                            value2 = list2;
                        }
                        break;
                    default:
                        source.SkipField();
                        break;
                }
            }
            value = new global::System.Collections.Generic.KeyValuePair<string, global::System.Collections.Generic.List<global::PELVAVIO.Shared.vLatest.Generic.LootDropContainer>>(key, value2);
            return value;
        }
    }
}
