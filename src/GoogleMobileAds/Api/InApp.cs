namespace GoogleMobileAds.Api
{
    /// <summary>Describes an in-app purchase that the application processes itself.</summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Returns the id associated with the in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records how the in-app purchase was resolved.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>Processes in-app purchases handled by the application itself.</summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes the given in-app purchase.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
