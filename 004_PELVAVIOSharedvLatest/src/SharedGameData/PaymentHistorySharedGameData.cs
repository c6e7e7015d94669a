namespace PELVAVIO.Shared.vLatest.SharedGameData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PELVAVIO.Shared.vLatest.BalancingData;
    using PELVAVIO.Shared.vLatest.Generic;
    using PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices;

    /// <summary>
    /// Keeps the last purchases, declined offers and displayed special offers, each list capped at
    /// 10, plus running totals used for spending segments.
    /// </summary>
    public class PaymentHistorySharedGameData
    {
        PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject m_data;
        /// <summary>
        /// Creates an empty data object on first read, so Data is never null when read through this
        /// property.
        /// </summary>
        public PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject Data {
            get
            {
                if(m_data == null)
                {
                    m_data = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject();
                }
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }

        public PaymentHistorySharedGameData()
        {
            Data = new PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject();
        }

        public PaymentHistorySharedGameData(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject instance)
        {
            Data = instance;
        }

        public void SetInstanceData(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryDataObject instance)
        {
            Data = instance;
        }

        /// <summary>
        /// Collects displayed offers whose show requirements no longer all pass (timed out).
        /// These become the declined ones in UpdatePaymentHistory.
        /// </summary>
        private List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> GetTimeOutOffers(PlayerSharedGameData player, Chimera.Library.Components.Interfaces.IBalancingDataProvider<OfferBalancingData> offerProvider, Chimera.Library.Components.Interfaces.ITimingService timingService, IRequirementService requirementService)
        {
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> timeoutOffers = new List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject>();
            OfferBalancingData balanceOffer;
            List<Requirement> failedGenericReqs;

            foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject displayedOffer in Data.DisplayedSpecialOffers)
            {
                balanceOffer = offerProvider.GetBalancingData(displayedOffer.OfferProductID);

                requirementService.CheckGenericRequirements(player, balanceOffer.ShowRequirements, out failedGenericReqs);

                if(failedGenericReqs.Count > 0) timeoutOffers.Add(displayedOffer);
            }
            return timeoutOffers;
        }

        private void AddDisplayedOffer(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject offer)
        {
            // Offers are appended, so trimming from the front drops the oldest once it is full.
            if(!Data.DisplayedSpecialOffers.Contains(offer)) Data.DisplayedSpecialOffers.Add(offer);
            while(Data.DisplayedSpecialOffers.Count > 10)Data.DisplayedSpecialOffers.RemoveAt(0); 
        }

        /// <summary>
        /// Newest purchase first. Totals change only when the element is new, so repeating the same
        /// element does not double count.
        /// </summary>
        public void AddBoughtOffer(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject declinedOffer, Chimera.Library.Components.Interfaces.IBalancingDataProvider<OfferBalancingData> offerProvider, PlayerSharedGameData player, PELVAVIO.Shared.vLatest.Misc.IAnalyticsHelper analyticsSystem = null)
        {
            if(!Data.PaymentList.Contains(declinedOffer))
            {
                // GetLastPurchaseDate depends on index 0 being the most recent purchase.
                Data.PaymentList.Insert(0, declinedOffer);
                Data.TotalPaymentAmount += 1;
                Data.TotalMoneySpent += declinedOffer.ReferencePrice;
                if(analyticsSystem != null && offerProvider != null)
                {
                    OfferBalancingData offerBalancing = offerProvider.GetBalancingData(declinedOffer.OfferProductID);
                    analyticsSystem.TrackSpecialOfferAnalytics(offerBalancing, "bought", player);
                }
            }
            while(Data.PaymentList.Count > 10)Data.PaymentList.RemoveAt(Data.PaymentList.Count - 1); 
            // A bought offer stops counting as displayed, so it cannot later be recorded as
            // declined.
            Data.DisplayedSpecialOffers.Remove(declinedOffer);
        }

        /// <summary>
        /// Mirrors AddBoughtOffer for declined offers. It is tracked as "timeout", and
        /// offerProvider must be non-null whenever analyticsSystem is given.
        /// </summary>
        public void AddDeclinedSpecialOffer(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject declinedOffer, Chimera.Library.Components.Interfaces.IBalancingDataProvider<OfferBalancingData> offerProvider, PlayerSharedGameData player, PELVAVIO.Shared.vLatest.Misc.IAnalyticsHelper analyticsSystem = null)
        {
            if(!Data.DeclinedSpecialOffers.Contains(declinedOffer))
            {
                Data.DeclinedSpecialOffers.Insert(0, declinedOffer);
                Data.TotalDeclinedOffers += 1;
                if(analyticsSystem != null)
                {
                    OfferBalancingData offerBalancing = offerProvider.GetBalancingData(declinedOffer.OfferProductID);
                    analyticsSystem.TrackSpecialOfferAnalytics(offerBalancing, "timeout", player);
                }
            }
            while(Data.DeclinedSpecialOffers.Count > 10)Data.DeclinedSpecialOffers.RemoveAt(Data.DeclinedSpecialOffers.Count  -1); 
            Data.DisplayedSpecialOffers.Remove(declinedOffer);
        }

        public float GetAveragePurchasePrice()
        {
            if(Data.TotalPaymentAmount == 0) return 0;
            // Returns money spent per purchase. For example, 3 purchases totalling 30 give 10. The
            // zero check above avoids dividing by zero.
            return Data.TotalMoneySpent / Data.TotalPaymentAmount;
        }
        /// <summary>
        /// Order matters here: qualifying displayed offers are moved to declined first, and only
        /// after that are active offers added as displayed.
        /// </summary>
        public void UpdatePaymentHistory(PlayerSharedGameData player, List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> activeOffers, Chimera.Library.Components.Interfaces.IBalancingDataProvider<OfferBalancingData> offerProvider, Chimera.Library.Components.Interfaces.ITimingService timingService, PELVAVIO.Shared.vLatest.Logic.Interfaces.LogicServices.IRequirementService requirementService, PELVAVIO.Shared.vLatest.Misc.IAnalyticsHelper analyticsHelper = null)
        {
            List<PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject> timeoutOffers = GetTimeOutOffers(player, offerProvider, timingService, requirementService);

            foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject offer in timeoutOffers)
            {
                AddDeclinedSpecialOffer(offer, offerProvider, player, analyticsHelper);
            }

            foreach(PELVAVIO.Shared.vLatest.SharedDataObjects.PaymentHistoryElementDataObject offer in activeOffers)
            {
                if(!Data.DisplayedSpecialOffers.Contains(offer)) AddDisplayedOffer(offer);
            }   
        }

        /// <summary>
        /// These accessors read m_data directly and skip the lazy creation done by Data.
        /// </summary>
        internal int GetPurchaseAmount()
        {
            return m_data.TotalPaymentAmount;
        }

        internal DateTime GetLastPurchaseDate()
        {
            // Returns DateTime.MinValue when there is no purchase. Otherwise Date is read as the
            // unix seconds its writer (ServerLogicShop) stores, converted as the timing services do.
            if(m_data.PaymentList == null || m_data.PaymentList.Count == 0) return new DateTime();
            return DateTimeOffset.FromUnixTimeSeconds(m_data.PaymentList[0].Date).UtcDateTime;
        }

        internal int GetDeclineAmount()
        {
            return m_data.TotalDeclinedOffers;
        }

        internal DateTime GetLastDeclinedOfferDate()
        {
            if(m_data.DeclinedSpecialOffers == null || m_data.DeclinedSpecialOffers.Count == 0) return new DateTime();
            return DateTimeOffset.FromUnixTimeSeconds(m_data.DeclinedSpecialOffers[0].Date).UtcDateTime;
        }

        /// <summary>
        /// Buckets the average purchase price into 0 to 8. For example, an average of 12 is below
        /// 15 and gives segment 3, and anything of 100 or above gives 8.
        /// </summary>
        public int GetPaymentSegment()
        {
            float averagePrice = GetAveragePurchasePrice();

            if(averagePrice <= 0) return 0;
            if(averagePrice < 5) return 1;
            if(averagePrice < 10) return 2;
            if(averagePrice < 15) return 3;
            if(averagePrice < 25) return 4;
            if(averagePrice < 50) return 5;
            if(averagePrice < 70) return 6;
            if(averagePrice < 100) return 7;
            return 8;
            
        }



    }
}
