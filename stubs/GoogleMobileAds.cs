/*
 * Stand-in for the rest of the ad SDK (GoogleMobileAds.Api): a banner keeps its ad unit, size and
 * position and whether it is loaded and shown. No network; no ad is fetched or drawn.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        public readonly string adUnitId;
        public readonly AdSize adSize;
        public readonly AdPosition position;
        public bool isLoaded { get; private set; }
        public bool isShown { get; private set; }

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        // A loaded banner shows at its position.
        public void LoadAd(AdRequest request)
        {
            isLoaded = true;
            isShown = true;
        }

        public void Show() { isShown = true; }

        public void Hide() { isShown = false; }

        public override string ToString()
        {
            return "BannerView(" + adUnitId + ", " + position + ", loaded=" + isLoaded + ", shown=" + isShown + ")";
        }
    }
}
