// Stand-in for the Appodeal ad service (AppodealAds.Unity.Api), which does not run here: the calls
// that menu makes. It shows no ad; it prints what would be shown or hidden and keeps whether the
// banner is up.
using System;
using System.Linq;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int SKIPPABLE_VIDEO = 2;
        public const int NON_SKIPPABLE_VIDEO = 4;
        public const int REWARDED_VIDEO = 8;
        public const int BANNER = 16;
        public const int BANNER_BOTTOM = 32;

        /// <summary>
        /// Whether a banner is up.
        /// </summary>
        public static bool bannerShown;

        public static void disableLocationPermissionCheck()
        {
        }

        public static void setSmartBanners(bool value)
        {
        }

        public static void confirm(int adTypes)
        {
        }

        public static void initialize(string appKey, int adTypes)
        {
        }

        public static void show(int adTypes)
        {
            Console.WriteLine("Appodeal shows " + Names(adTypes));
            bannerShown |= (adTypes & (BANNER | BANNER_BOTTOM)) != 0;
        }

        public static void hide(int adTypes)
        {
            Console.WriteLine("Appodeal hides " + Names(adTypes));
            bannerShown &= (adTypes & (BANNER | BANNER_BOTTOM)) == 0;
        }

        private static string Names(int adTypes)
        {
            return string.Join(", ", typeof(Appodeal).GetFields().Where(f => f.IsLiteral && (adTypes & (int)f.GetValue(null)) != 0).Select(f => f.Name));
        }
    }
}
