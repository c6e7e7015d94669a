/*
 * Outcomes of editing a clan or its members, covering rights, membership, level range, upload and
 * server failures. Values follow declaration order from None at 0.
 */
using System;

namespace PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Clan
{
[Serializable]
[ProtoBuf.ProtoContract(Name = "EditClanRequestError", ImplicitFields = ProtoBuf.ImplicitFields.AllFields)]
public enum EditClanRequestError
{
    None,
    NotUnlockedClanCreation,
    NotRoleToEdit,
    NoClan,
    NotMemberInClan,
    InvalidLevelRange,
    NotRoleToChangeOtherRole,
    MemberToEditNotInClan,
    UploadError,
    ServerError,
}
}
