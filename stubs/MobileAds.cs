// Stand-in for Google Mobile Ads (an ad service): not the real plug-in, only the members the game's
// scripts use. No ad is fetched; showing the banner is printed.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { }

        public void Show() { Debug.Log("Banner ad shown at " + position + " (" + adUnitId + ")"); }
    }
}
