/// <summary>
/// None is 0, so a default value means no error.
/// </summary>
public enum ExternalPaymentStateError
{
    None,
    OfferNotBuyable,
    ClientFetchCatalogFailed,
    ClientProductMappingFailed,
    ClientPurchaseInitiationFailed,    //e.g. user is not logged in
    ClientPurchaseFailed,
    ServerPurchaseFailed,
    RequestAlreadyRunning,
}
