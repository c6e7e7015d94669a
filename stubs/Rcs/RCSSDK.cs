// Stands in for the sign-in SDK (Rcs): the SDK's start-up, which names the company and product the local player belongs to.
using System;

namespace Rcs
{
    public static class RCSSDK
    {
        internal static string CompanyId { get; private set; }
        internal static string ProductId { get; private set; }

        internal static bool IsInitialized
        {
            get { return ProductId != null; }
        }

        public static void Initialize(string companyId, string productId)
        {
            if (string.IsNullOrEmpty(companyId) || string.IsNullOrEmpty(productId))
            {
                throw new ArgumentException("RCSSDK.Initialize needs a company id and a product id");
            }
            CompanyId = companyId;
            ProductId = productId;
            Application.InternalLog("SDK initialized for " + companyId + "/" + productId);
        }

        internal static void Reset()
        {
            CompanyId = null;
            ProductId = null;
        }
    }
}
