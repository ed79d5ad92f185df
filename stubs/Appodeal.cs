// Stand-in for the Appodeal ad service (AppodealAds.Unity.Api), which does not run here: the calls
// that menu makes. It shows no ad; it prints what would be shown or hidden, keeps whether the
// banner and a rewarded video are up, and tells the listener when that video is watched to its end.
using System;
using System.Linq;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    /// <summary>
    /// Hears of a rewarded video watched to its end.
    /// </summary>
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoFinished(double amount, string name);
    }
}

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

        /// <summary>
        /// Whether a rewarded video is up.
        /// </summary>
        public static bool rewardedVideoShown;

        private static IRewardedVideoAdListener rewardedVideoListener;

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

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedVideoListener = listener;
        }

        public static void show(int adTypes)
        {
            Console.WriteLine("Appodeal shows " + Names(adTypes));
            bannerShown |= (adTypes & (BANNER | BANNER_BOTTOM)) != 0;
            rewardedVideoShown |= (adTypes & REWARDED_VIDEO) != 0;
        }

        /// <summary>
        /// The player closes the rewarded video that is up, watched to its end or not. Only the
        /// example and the tests call this.
        /// </summary>
        public static void CloseRewardedVideo(bool watched)
        {
            if (rewardedVideoShown && watched)
            {
                rewardedVideoListener?.onRewardedVideoFinished(0, "");
            }
            rewardedVideoShown = false;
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
