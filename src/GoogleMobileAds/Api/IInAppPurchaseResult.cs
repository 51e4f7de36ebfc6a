namespace GoogleMobileAds.Api
{
    /// <summary>
    /// ProductId names what was bought. FinishPurchase closes this purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The product ID of the purchased item.
        /// </summary>
        /// <value>The product ID.</value>
        string ProductId { get; }


        /// <summary>
        /// Finishes the purchase.
        /// </summary>
        void FinishPurchase();
    }
}
