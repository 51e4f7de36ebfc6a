namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Implemented by the app for purchases started from ads. The app answers whether a SKU is
    /// valid, supplies the Base64 key for Android checks, and receives each finished result. Each
    /// result carries FinishPurchase, which the app calls to close that purchase.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This method is called when an ad's in-app purchase is complete for a given item.
        /// </summary>
        /// <param name="result">An instance of IInAppPurchaseResult, which represents the result of a completed
        /// purchase.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);


        /// <summary>
        /// Gets a value indicating whether a purchased item is valid/should be made available.
        /// </summary>
        /// <returns><c>true</c>, if the purchased item is valid, <c>false</c> otherwise.</returns>
        /// <param name="sku">The SKU of the item being purchased.</param>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// Gets a string representing the Base64 encoded key to use when checking purchases via Android in-app
        /// billing.
        /// </summary>
        /// <returns>The Base64 encoded key for verifying the purchases.</returns>
        string AndroidPublicKey { get; }
    }
}
