// Stand-in for the ad network's banner plug-in (not the ad network): a load serves a blank
// placeholder ad at once and raises AdLoaded; the banner keeps whether it is shown.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        /// <summary>The banners made and not destroyed, so the example can print them.</summary>
        public static readonly List<BannerView> Live = new List<BannerView>();
        public readonly string AdUnitId;
        public readonly AdPosition Position;
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }
        public event EventHandler<EventArgs> AdLoaded;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            AdUnitId = adUnitId;
            Position = position;
            Live.Add(this);
        }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
        }

        public void Show() { IsShown = IsLoaded; }
        public void Hide() { IsShown = false; }
        public void Destroy() { IsShown = IsLoaded = false; Live.Remove(this); }
    }
}
