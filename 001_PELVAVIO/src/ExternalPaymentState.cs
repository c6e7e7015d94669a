using Rcs;

/// <summary>
/// Progress of one external (store) purchase, shared between the purchase coroutine and its
/// store callbacks. A new state starts NotStarted with no error.
/// </summary>
public class ExternalPaymentState
{
    public ExternalPaymentStateType ExternalPaymentStateType { get; set; }

    public ExternalPaymentStateError ExternalPaymentStateError { get; set; }

    /// <summary>
    /// Status the store reported for the purchase, success or failure.
    /// </summary>
    public Payment.Info.PurchaseStatus ExternalPurchaseStatus { get; set; }

    /// <summary>
    /// Error code of a purchase the store refused or failed.
    /// </summary>
    public Payment.ErrorCode ExternalPurchaseInitialError { get; set; }

    /// <summary>
    /// Store product id of the offer (ThirdPartyBalancingData.PaymentProductId).
    /// </summary>
    public string ProductId { get; set; }

    /// <summary>
    /// Voucher the store issued for a finished purchase; sent to the server for confirmation.
    /// </summary>
    public string VoucherId { get; set; }

    public ExternalPaymentState()
    {
        ExternalPaymentStateType = ExternalPaymentStateType.NotStarted;
        ExternalPaymentStateError = ExternalPaymentStateError.None;
        ExternalPurchaseInitialError = Payment.ErrorCode.NoError;
    }
}
