// Stand-in for the Android support library v4 (Android.Support.V4.App): permission requests are
// granted, as the phone's user would grant them.
using Android.App;

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
    }
}
