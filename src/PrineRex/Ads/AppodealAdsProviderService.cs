/*
 * Wraps the Appodeal SDK behind IAdsProviderService. Init disables the configured networks,
 * initializes the interstitial, rewarded and banner types, registers this object for all three
 * callback sets and forwards the install source as a segment filter. Show requests check load
 * state and placement permission, then record the placement and call the SDK. SDK callbacks only
 * set flags; a coroutine started in Init polls them at the end of each frame and raises
 * OnAdComplete or BannerShown from Unity's frame loop. IsBannerShown is tracked locally: it is set
 * on show and cleared on hide.
 */
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using JetBrains.Annotations;
using PrineRex.InstallSource;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Ads {
    [UsedImplicitly]
    public class AppodealAdsProviderService : IAdsProviderService, IInterstitialAdListener, IRewardedVideoAdListener, IBannerAdListener {
        [Inject]
        private AdsProviderConfig providerConfig;
        [Inject]
        private AppodealConfig appodealConfig;
        [Inject]
        private InstallSourceModel installSourceModel;
        [Inject]
        private InstallSourceSetSignal installSourceSetSignal;
        
        /// <summary>
        /// Shared between the SDK callbacks and the CheckIfAdComplete coroutine: the callbacks set
        /// the flags and adFinished, and the coroutine consumes and clears them.
        /// </summary>
        private AdPlacement lastUsedPlacement;
        private bool shouldFireCallback;
        private bool shouldFireCallbackBannerShown;
        private bool adFinished;
        private bool bannerShown;
        private bool bannerReady;

        public void Init() {
            // This coroutine must be running for OnAdComplete and BannerShown to fire at all.
            CoroutineManager.StartCoroutine(CheckIfAdComplete());
            
            foreach(string network in appodealConfig.DisabledNetworks) {
                Debug.Log("[AppodealAdsProviderService] disabling network: " + network);
                Appodeal.disableNetwork(network);
            }
            
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableWriteExternalStoragePermissionCheck();

            // Only these three ad types are initialized, and IsAdReady and TryShowAd handle
            // exactly the same set.
            Appodeal.initialize(
                providerConfig.AppID, 
                Appodeal.INTERSTITIAL | 
                Appodeal.REWARDED_VIDEO | 
                Appodeal.BANNER);

            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.setBannerCallbacks(this);
            
            Appodeal.setTabletBanners(false);
            Appodeal.setSmartBanners(false);

            // If the install source is not known yet, the filter is applied when
            // InstallSourceSetSignal delivers it.
            if (installSourceModel.IsInstallSourceReady) {
                SetInstallSource(installSourceModel.InstallSource);
            }
            else {
                installSourceSetSignal.AddListener(SetInstallSource);
            }
        }

        private IEnumerator CheckIfAdComplete() {
            while (true) {
                // The flag is cleared before dispatch, so closes arriving between two frame ends
                // collapse into one event carrying the latest adFinished and lastUsedPlacement.
                if (shouldFireCallback) {
                    shouldFireCallback = false;
                    OnAdComplete.Dispatch(new AdResultData(lastUsedPlacement, adFinished ? AdResult.Finished : AdResult.Skipped, ProviderID));
                    adFinished = false;
                }

                if (shouldFireCallbackBannerShown) {
                    shouldFireCallbackBannerShown = false;
                    BannerShown.Dispatch();
                }

                yield return new WaitForEndOfFrame();
            }
        }

        private void SetInstallSource(string installSource) {
            Appodeal.setSegmentFilter("TrafficSourceName", installSource);
        }
        
        #region Rewarded video callback handlers

        /// <summary>
        /// The reward amount is not used; completion relies on onRewardedVideoClosed.
        /// </summary>
        public void onRewardedVideoFinished(double amount, string name) {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoFinished");
        }

        /// <summary>
        /// A finished value of false is reported as Skipped by the coroutine.
        /// </summary>
        public void onRewardedVideoClosed(bool finished) {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoClosed. Finished: " + finished);
            shouldFireCallback = true;
            adFinished = finished;
        }

        public void onRewardedVideoLoaded(bool precache) {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoLoaded");
        }

        public void onRewardedVideoFailedToLoad() {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoFailedToLoad");
        }

        public void onRewardedVideoShown() {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoShown");
        }

        public void onRewardedVideoExpired() {
            Debug.Log("[AppodealAdsProviderService] onRewardedVideoExpired");
        }

        #endregion

        #region Interstitial callback handlers

        public void onInterstitialLoaded(bool isPrecache) {
            Debug.Log("[AppodealAdsProviderService] OnInterstitialLoaded");
        }

        public void onInterstitialFailedToLoad() {
            Debug.Log("[AppodealAdsProviderService] onInterstitialFailedToLoad");
        }

        public void onInterstitialShown() {
            Debug.Log("[AppodealAdsProviderService] onInterstitialShown");
        }

        /// <summary>
        /// Interstitials are always reported as Finished, whether or not the user watched to the
        /// end.
        /// </summary>
        public void onInterstitialClosed() {
            Debug.Log("[AppodealAdsProviderService] onInterstitialClosed");
            shouldFireCallback = true;
            adFinished = true;
        }

        public void onInterstitialClicked() {
            Debug.Log("[AppodealAdsProviderService] onInterstitialClicked");
        }

        public void onInterstitialExpired() {
            Debug.Log("[AppodealAdsProviderService] onInterstitialExpired");
        }

        #endregion

        public UnityAction<AdResultData> OnAdComplete { get; set; }
        public UnityAction BannerShown { get; set; }

        /// <summary>
        /// Each type needs both a loaded ad and the SDK's permission for the configured placement
        /// ID; any other placement kind is never ready.
        /// </summary>
        public bool IsAdReady(AdPlacement placement) {
            if (placement.IsInterstitial()) {
                return Appodeal.isLoaded(Appodeal.INTERSTITIAL) &&
                       Appodeal.canShow(Appodeal.INTERSTITIAL, providerConfig.GetAdPlacementData(placement).ID);
            }
            
            if (placement.IsRewarded()) {
                return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO) && 
                       Appodeal.canShow(Appodeal.REWARDED_VIDEO, providerConfig.GetAdPlacementData(placement).ID);
            }

            if (placement.IsBanner()) {
                return Appodeal.isLoaded(Appodeal.BANNER) &&
                       Appodeal.canShow(Appodeal.BANNER, providerConfig.GetAdPlacementData(placement).ID);
            }

            return false;
        }

        /// <summary>
        /// Only interstitial and rewarded shows record lastUsedPlacement, which later labels the
        /// completion event. Banners instead set bannerShown at once, before onBannerShown arrives.
        /// </summary>
        public bool TryShowAd(AdPlacement placement) {
            if (!IsAdReady(placement)) {
                return false;
            }

            if (placement.IsInterstitial()) {
                lastUsedPlacement = placement;
                Appodeal.show(Appodeal.INTERSTITIAL, providerConfig.GetAdPlacementData(placement).ID);
            }
            else if (placement.IsRewarded()) {
                lastUsedPlacement = placement;
                Appodeal.show(Appodeal.REWARDED_VIDEO, providerConfig.GetAdPlacementData(placement).ID);
            }
            else if (placement.IsBanner()) {
                bannerShown = true;
                bannerReady = false;
                // Shown at the top position, but hidden through the generic BANNER type in
                // HideBanner.
                Appodeal.show(Appodeal.BANNER_TOP, providerConfig.GetAdPlacementData(placement).ID);
            }
            else {
                return false;
            }

            return true;
        }

        public bool IsBannerShown {
            get { return bannerShown; }
        }

        public void HideBanner() {
            // Guarded by bannerShown, so hiding twice calls the SDK once.
            if (bannerShown) {
                Appodeal.hide(Appodeal.BANNER);
                bannerShown = false;
            }
        }

        public string ProviderID {
            get { return "Appodeal"; }
        }

        #region Banner callback handlers

        public void onBannerLoaded(bool isPrecache) {
            Debug.Log("[AppodealAdsProviderService] onBannerLoaded");
            bannerReady = true;
        }

        public void onBannerFailedToLoad() {
            Debug.Log("[AppodealAdsProviderService] onBannerFailedToLoad");
        }

        public void onBannerShown() {
            Debug.Log("[AppodealAdsProviderService] onBannerShown");
            // Deferred to the coroutine, which turns it into BannerShown and then into AdsModel's
            // shown and complete signals.
            shouldFireCallbackBannerShown = true;
        }

        public void onBannerClicked() {
            Debug.Log("[AppodealAdsProviderService] onBannerClicked");
        }

        public void onBannerExpired() {
            Debug.Log("[AppodealAdsProviderService] onBannerExpired");
        }

        #endregion Banner callback handlers
    }
}
