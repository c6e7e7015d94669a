/*
 * Outcomes of joining a clan. None is 0 and each later member takes the next integer, so Exception
 * is 8.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "JoinClanRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum JoinClanRequestError
{
    None,
    NotUnlockedClanCreation,
    NoValidClan,
    MemberInOtherClan,
    JoinRequirementFailed,
    ClanAlreadyFull,
    WrongJoinType,
    AlreadyJoined,
    Exception,
}
}
