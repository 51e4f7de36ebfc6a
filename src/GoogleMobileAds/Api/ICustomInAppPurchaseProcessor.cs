namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface defines a callback interface that is used to process in-app purchases made from ads.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary> This method is called when an ad's in-app purchase is complete for a given item. </summary>
        /// <param name="purchase">
        /// An instance of ICustomInAppPurchase, which represents a completed purchase.
        /// </param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
