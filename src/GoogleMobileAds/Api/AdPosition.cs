/*
 * Screen anchors for a banner ad; Top is 0, and the rest count up from it.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Place where ads are placed.
    /// </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
