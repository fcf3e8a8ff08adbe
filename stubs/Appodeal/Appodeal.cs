// Stand-in for the Appodeal ads SDK (Unity plugin 2.x): no ads; the host says whether a rewarded video is loaded, and show plays it through the listener at once.
namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        // Host side: set videoLoaded to offer a video; rewardAmount/rewardName are what the listener gets.
        public static bool videoLoaded;
        public static int rewardAmount = 1;
        public static string rewardName = "coins";
        // Records: what initialize got (adTypes 0 = not initialized), the registered listener, videos shown.
        public static string appKey;
        public static int adTypes;
        public static IRewardedVideoAdListener listener;
        public static int shownCount;

        public static void disableLocationPermissionCheck() { }

        public static void initialize(string appKey, int adTypes)
        {
            Appodeal.appKey = appKey;
            Appodeal.adTypes = adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => Appodeal.listener = listener;

        public static bool isLoaded(int adType) => (adType & REWARDED_VIDEO) != 0 && videoLoaded;

        public static bool show(int adType)
        {
            if (!isLoaded(adType)) return false;
            videoLoaded = false;
            shownCount++;
            listener?.onRewardedVideoShown();
            listener?.onRewardedVideoFinished(rewardAmount, rewardName);
            listener?.onRewardedVideoClosed();
            return true;
        }

        public static void Reset()
        {
            videoLoaded = false;
            rewardAmount = 1;
            rewardName = "coins";
            appKey = null;
            adTypes = 0;
            listener = null;
            shownCount = 0;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}
