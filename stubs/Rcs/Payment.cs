// Stands in for the payment SDK (Rcs): a store that sells nothing, so every answer is unpaid.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Rcs
{
    /// <summary>
    /// The only provider is "Simulator". Its catalog is empty and its wallet holds no vouchers:
    /// purchases fail, restores find nothing, rewards are never verified. Only AddTestVoucher, which
    /// the client never calls, puts a voucher (and its product) in; tests use it. Every call but
    /// Initialize answers ErrorNotInitialized until Initialize has succeeded. Callbacks run before
    /// the call returns.
    /// </summary>
    public class Payment : IDisposable
    {
        public const string SimulatorProvider = "Simulator";

        public enum ErrorCode
        {
            NoError,
            ErrorNotInitialized,
            ErrorMethodNotAvailable,
            ErrorInvalidCallback,
            ErrorOperationRunning,
            ErrorOperationCanceled,
            ErrorOperationFailed
        }

        public enum CatalogBackend
        {
            ApcatalogBackend
        }

        [Flags]
        public enum PaymentCapabilities
        {
            CapabilityFlagRestore = 1,
            CapabilityFlagRestoreInteractive = 2
        }

        public delegate void VerifySuccessCallback(string productId, int timeout);

        public delegate void ErrorCallback(ErrorCode error, string message);

        public class Product
        {
            private readonly string m_id;
            private readonly float m_referencePrice;

            internal Product(string id, float referencePrice)
            {
                m_id = id;
                m_referencePrice = referencePrice;
            }

            public string GetId()
            {
                return m_id;
            }

            public string GetName()
            {
                return m_id;
            }

            public string GetPrice()
            {
                return m_referencePrice.ToString("0.00", CultureInfo.InvariantCulture);
            }

            public float GetReferencePrice()
            {
                return m_referencePrice;
            }
        }

        public class Voucher
        {
            private readonly string m_id;
            private readonly string m_productId;
            private readonly bool m_consumable;

            internal Voucher(string id, string productId, bool consumable)
            {
                m_id = id;
                m_productId = productId;
                m_consumable = consumable;
            }

            public string GetId()
            {
                return m_id;
            }

            public string GetProductId()
            {
                return m_productId;
            }

            public bool IsConsumable()
            {
                return m_consumable;
            }
        }

        public class Info
        {
            public enum PurchaseStatus
            {
                PurchaseSucceeded,
                PurchaseFailed,
                PurchaseCanceled,
                PurchasePending,
                PurchaseWaiting
            }

            private readonly PurchaseStatus m_status;
            private readonly string m_productId;
            private readonly string m_voucherId;

            internal Info(PurchaseStatus status, string productId, string voucherId)
            {
                m_status = status;
                m_productId = productId;
                m_voucherId = voucherId;
            }

            public PurchaseStatus GetStatus()
            {
                return m_status;
            }

            public string GetProductId()
            {
                return m_productId;
            }

            public string GetVoucherId()
            {
                return m_voucherId;
            }
        }

        private readonly Session m_session;
        private readonly string m_provider;
        private readonly List<Product> m_catalog = new List<Product>();
        private readonly List<Voucher> m_wallet = new List<Voucher>();
        private bool m_initialized;
        private int m_nextVoucher = 1;

        public Payment(Session session, CatalogBackend catalogBackend, string bundleId, string provider, bool sandbox)
        {
            m_session = session;
            m_provider = provider;
        }

        public static List<string> GetProviders()
        {
            return new List<string> { SimulatorProvider };
        }

        public bool IsInitialized()
        {
            return m_initialized;
        }

        public ErrorCode Initialize(Action<string> onSuccess, ErrorCallback onError, Action<Info> onPurchaseUpdated)
        {
            if (m_session == null || m_session.GetCurrentPlayer() == null || !GetProviders().Contains(m_provider))
            {
                return ErrorCode.ErrorMethodNotAvailable;
            }
            m_initialized = true;
            onSuccess(m_provider);
            return ErrorCode.NoError;
        }

        public ErrorCode FetchCatalog(Action<string> onSuccess, ErrorCallback onError)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            onSuccess(m_provider);
            return ErrorCode.NoError;
        }

        public List<Product> GetCatalog()
        {
            return new List<Product>(m_catalog);
        }

        /// <summary>Nothing can be bought: the error callback gets a failed purchase.</summary>
        public ErrorCode PurchaseProduct(Product product, Action<Info> onSuccess, Action<ErrorCode, Info> onError, Action<Info> onPending)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            if (product == null)
            {
                return ErrorCode.ErrorOperationFailed;
            }
            onError(ErrorCode.ErrorOperationFailed, new Info(Info.PurchaseStatus.PurchaseFailed, product.GetId(), null));
            return ErrorCode.NoError;
        }

        public ErrorCode FetchWallet(Action<string> onSuccess, ErrorCallback onError)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            onSuccess(m_provider);
            return ErrorCode.NoError;
        }

        public List<Voucher> GetVouchers()
        {
            return new List<Voucher>(m_wallet);
        }

        public ErrorCode ConsumeVoucher(Voucher voucher, Action<string> onSuccess, ErrorCallback onError)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            if (voucher == null || !m_wallet.Remove(voucher))
            {
                onError(ErrorCode.ErrorOperationFailed, "The voucher is not in the wallet");
                return ErrorCode.NoError;
            }
            onSuccess(voucher.GetId());
            return ErrorCode.NoError;
        }

        /// <summary>There is nothing to restore: succeeds without a restored purchase.</summary>
        public ErrorCode RestorePurchases(Action<string> onSuccess, ErrorCallback onError, Action<Info> onRestored)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            onSuccess(m_provider);
            return ErrorCode.NoError;
        }

        /// <summary>No reward is ever available: the error callback gets ErrorOperationFailed.</summary>
        public ErrorCode VerifyReward(string rewardId, VerifySuccessCallback onSuccess, ErrorCallback onError)
        {
            if (!m_initialized)
            {
                return ErrorCode.ErrorNotInitialized;
            }
            onError(ErrorCode.ErrorOperationFailed, "No reward available for " + rewardId);
            return ErrorCode.NoError;
        }

        public PaymentCapabilities GetCapabilities()
        {
            return default(PaymentCapabilities);
        }

        /// <summary>
        /// For tests only: puts a voucher for the product into the wallet, and the product into
        /// the catalog if it is not there yet.
        /// </summary>
        public Voucher AddTestVoucher(string productId, float referencePrice, bool consumable)
        {
            if (m_catalog.Find(p => p.GetId() == productId) == null)
            {
                m_catalog.Add(new Product(productId, referencePrice));
            }
            Voucher voucher = new Voucher("test-voucher-" + m_nextVoucher++, productId, consumable);
            m_wallet.Add(voucher);
            return voucher;
        }

        public void Dispose()
        {
            m_initialized = false;
        }
    }
}
