/*
 * Network providers numbered in declaration order, from 0 for Facebook to 4 for Google.
 */
namespace Rcs {
    public enum NetworkProvider
    {
        ProviderFacebook = 0,
        ProviderGameCenter,
        ProviderDummy,
        ProviderCytavikAccount,
        ProviderGoogle,
    };
}
