/*
 * Flocker genders: Male is 0 and the default, Female is 1.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
    public enum FlockerGender
    {
        Male,
        Female
    }
}
