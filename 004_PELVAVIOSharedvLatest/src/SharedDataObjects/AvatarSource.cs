/*
 * Tells whether an avatar is internal or external; Internal is the zero default.
 */
namespace PELVAVIO.Shared.vLatest.SharedDataObjects
{
public enum AvatarSource
{
    Internal, External
}
}
