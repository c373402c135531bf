using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Android position values for <see cref="GoogleMobileAds.Api.BannerView"/> objects.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values run from 0 in declaration order, so Top is 0.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
