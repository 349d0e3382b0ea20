// Stand-in for the Google Mobile Ads library (Android.Gms.Ads): an ad service that loads nothing.
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context, string applicationCode) { }
    }

    [Register("com/google/android/gms/ads/AdView", DoNotGenerateAcw = true)]
    public class AdView : ViewGroup
    {
        public void LoadAd(AdRequest request) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }
}
