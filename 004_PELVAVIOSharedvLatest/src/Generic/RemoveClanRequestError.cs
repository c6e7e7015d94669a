/*
 * Outcomes of a clan removal; None is value 0 and means no error.
 */
namespace PELVAVIO.Shared.vLatest.Generic
{
    public enum RemoveClanRequestError
    {
        None,
        ClanNotFound,
        Exception
    }
}
