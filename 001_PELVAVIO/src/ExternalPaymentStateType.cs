/// <summary>
/// Tracks the steps of an external purchase: product mapping, client purchase, server purchase,
/// catalog fetch.
/// </summary>
public enum ExternalPaymentStateType
{
    NotStarted,
    ClientStoreProductMapping,
    ClientStorePurchaseProgressing,
    ClientStorePurchaseFinished,
    ServerPurchaseProgressing,
    ServerPurchaseFinished,
    ClientFetchCatalogProgressing,
    ClientFetchCatalogFinished,
}
