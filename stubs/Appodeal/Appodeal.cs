// Stand-in for the Appodeal ads SDK (Unity plugin 2.x): no ads; the host says whether a rewarded video is loaded, and show plays it through the listener at once.
namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public class Appodeal
    {
        public const int REWARDED_VIDEO = 128;

        // Host side: set videoLoaded to offer a video. The registered listener is kept.
        public static bool videoLoaded;
        public static IRewardedVideoAdListener listener;

        public static void disableLocationPermissionCheck() { }

        public static void initialize(string appKey, int adTypes) { }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => Appodeal.listener = listener;

        public static bool isLoaded(int adType) => (adType & REWARDED_VIDEO) != 0 && videoLoaded;

        public static bool show(int adType)
        {
            if (!isLoaded(adType)) return false;
            videoLoaded = false;
            listener?.onRewardedVideoShown();
            listener?.onRewardedVideoFinished(1, "coins");
            listener?.onRewardedVideoClosed();
            return true;
        }

        public static void Reset()
        {
            videoLoaded = false;
            listener = null;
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
