namespace GoogleMobileAds.Api
{
    // Api enums.

    /// <summary>
    /// Gender enum used for communicating a users gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender not known or specified.
        /// </summary>
        Unknown,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female
    };

    /// <summary>
    /// The position for banner and native ads.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are positional, from Top = 0 to Center = 6. Reordering changes the numbers passed
        /// to the native side.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    };

    /// <summary>
    /// Native ad type determines what ad type to load when multiple ad types are specified.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The custom templated ad type.
        /// </summary>
        CustomTemplate
    }

    /// <summary>
    /// Failure is 0, so an unset PurchaseResolutionType reads as Failure.
    /// </summary>
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    };
}
