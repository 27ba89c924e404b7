// Stand-in for the Appodeal SDK: reports its ads loaded and plays each shown ad to its end, as a watching player would.
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
        void onInterstitialExpired();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
    }

    public interface IBannerAdListener
    {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
        void onBannerExpired();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_TOP = 4;
        public const int REWARDED_VIDEO = 8;

        // When false, a rewarded video is closed before its end.
        public static bool WatchToEnd = true;

        private static int initializedTypes;
        private static IInterstitialAdListener interstitialListener;
        private static IRewardedVideoAdListener rewardedListener;
        private static IBannerAdListener bannerListener;

        public static void disableNetwork(string network)
        {
            Debug.Log("[Appodeal] network disabled: " + network);
        }

        /// <summary>
        /// Does nothing in this stub, while the Appodeal SDK turns off its location permission
        /// check.
        /// </summary>
        public static void disableLocationPermissionCheck() { }

        public static void disableWriteExternalStoragePermissionCheck() { }

        public static void initialize(string appKey, int adTypes)
        {
            Debug.Log("[Appodeal] initialized, app key " + appKey + ", ad types " + adTypes);
            initializedTypes |= adTypes;
            LoadInterstitial();
            LoadRewardedVideo();
            LoadBanner();
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            interstitialListener = listener;
            LoadInterstitial();
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            rewardedListener = listener;
            LoadRewardedVideo();
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            bannerListener = listener;
            LoadBanner();
        }

        /// <summary>
        /// Ignored in this stub, while the SDK uses these switches to choose tablet and smart
        /// banner sizes.
        /// </summary>
        public static void setTabletBanners(bool value) { }

        public static void setSmartBanners(bool value) { }

        public static void setSegmentFilter(string name, string value)
        {
            Debug.Log("[Appodeal] segment filter " + name + "=" + value);
        }

        public static bool isLoaded(int adType)
        {
            return IsInitialized(adType);
        }

        public static bool canShow(int adType, string placement)
        {
            return IsInitialized(adType);
        }

        /// <summary>
        /// Calls the listeners synchronously before returning, while the SDK displays a real ad and
        /// calls back later as it plays and closes.
        /// </summary>
        public static bool show(int adType, string placement)
        {
            if (!IsInitialized(adType))
            {
                return false;
            }

            Debug.Log("[Appodeal] showing ad type " + adType + " at placement " + placement);
            switch (Kind(adType))
            {
                case INTERSTITIAL:
                    interstitialListener?.onInterstitialShown();
                    interstitialListener?.onInterstitialClosed();
                    LoadInterstitial();
                    break;
                case REWARDED_VIDEO:
                    rewardedListener?.onRewardedVideoShown();
                    if (WatchToEnd)
                    {
                        rewardedListener?.onRewardedVideoFinished(0, string.Empty);
                    }
                    rewardedListener?.onRewardedVideoClosed(WatchToEnd);
                    LoadRewardedVideo();
                    break;
                default:
                    bannerListener?.onBannerShown();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only logs in this stub, while the SDK hides the banner that is showing.
        /// </summary>
        public static void hide(int adType)
        {
            Debug.Log("[Appodeal] hiding ad type " + adType);
        }

        private static int Kind(int adType)
        {
            return (adType & (BANNER | BANNER_TOP)) != 0 ? BANNER : adType;
        }

        private static bool IsInitialized(int adType)
        {
            return (initializedTypes & Kind(adType)) != 0;
        }

        private static void LoadInterstitial()
        {
            if (IsInitialized(INTERSTITIAL)) interstitialListener?.onInterstitialLoaded(false);
        }

        private static void LoadRewardedVideo()
        {
            if (IsInitialized(REWARDED_VIDEO)) rewardedListener?.onRewardedVideoLoaded(false);
        }

        private static void LoadBanner()
        {
            if (IsInitialized(BANNER)) bannerListener?.onBannerLoaded(false);
        }
    }
}
