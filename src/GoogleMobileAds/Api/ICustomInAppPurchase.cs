namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase offered by an ad.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary> The product ID. </summary>
        string ProductId { get; }

        /// <summary>
        /// Record a resolution result.
        /// </summary>
        /// <param name="resolution">The PurchaseResolution</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
