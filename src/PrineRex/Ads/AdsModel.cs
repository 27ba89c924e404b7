/*
 * Decides whether an ad placement may be shown, and shows it through the injected provider.
 * Interstitials are paced by levels played, elapsed real time and the playing safeguard, and
 * banners by a delay since startup. Init must run first: it picks first-run or regular limits from
 * the persisted flag and subscribes to level loads, ad completion, banner display and ad removal.
 * A successful interstitial resets both counters and switches to the regular limits. Completion
 * events flow from the provider through HandleAdComplete into the safeguard and out as
 * AdCompleteSignal.
 */
using UnityEngine;
using JetBrains.Annotations;
using PrineRex.Gameplay;
using PrineRex.NoAds;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;

namespace PrineRex.Ads {
    /// <summary>
    /// This is your basic AdsModel.
    /// </summary>
    [UsedImplicitly]
    public class AdsModel : IAdsModel {
        [Inject]
        private IAdsProviderService adsProvider;
        [Inject]
        private AdsConfig config;
        [Inject]
        private GameplayLoadedSignal gameplayLoaded;
        [Inject]
        private AdShownSignal adShown;
        [Inject]
        private AdCompleteSignal adComplete;
        [Inject]
        private NoAdsModel noAdsModel;
        [Inject]
        private AdsRemovedSignal adsRemovedSignal;
        
        /// <summary>
        /// Persisted flag that stays true until the first Init finishes, so only the very first
        /// launch uses the first-ad limits.
        /// </summary>
        private readonly BoolPP isNew = new BoolPP("Ads.IsNew", true);
        private Tuple<int, int> currentLevel;
        private int levelsBeforeAd;
        private float timeBeforeAd;

        private float timeBeforeBanner;
        private int numLevelsSinceLastAd = 0;
        private float lastAdTime;
        private readonly AdPlayingSafeguard safeguard = new AdPlayingSafeguard();

        public void Init() {
            SetLimits(isNew);
            isNew.Value = false;

            adsRemovedSignal.AddListener(OnAdsRemoved);
            
            adsProvider.OnAdComplete += HandleAdComplete;
            adsProvider.BannerShown += OnBannerShown;
            
            gameplayLoaded.AddListener(OnGameplayLoaded);
        }

        /// <summary>
        /// A load counts toward the interstitial quota only when level != currentLevel holds for
        /// the level loaded last.
        /// </summary>
        private void OnGameplayLoaded(Tuple<int, int> level) {
            if (level != currentLevel) {
                numLevelsSinceLastAd++;
            }

            currentLevel = level;
        }

        /// <summary>
        /// Every type must pass the placement-enabled check. Placements that are neither
        /// interstitial nor banner skip pacing and go straight to the fill check, and ignoreFill
        /// bypasses that check so callers can test pacing alone.
        /// </summary>
        public bool CanShow(AdPlacement placement, bool ignoreFill = false) {
            if (!config.IsPlacementEnabled(placement)) {
                return false;
            }

            if (placement.IsInterstitial()) {
                if (noAdsModel.NoAds) {
                    return false;
                }

                // All three checks must pass. For example, with levelsBeforeAd 2 and timeBeforeAd
                // 60, two new levels and 60 seconds since the last interstitial are needed, plus
                // the safeguard's window.
                if (!CheckLevelLimit() || !CheckInterstitialTimeLimit() || !CheckAdPlayingSafeguard()) {
                    return false;
                }
            }
            else if (placement.IsBanner()) {
                if (noAdsModel.NoAds) {
                    return false;
                }

                if (!CheckBannerTimeLimit()) {
                    return false;
                }
            }
            
            if (ignoreFill) {
                return true;
            }

            return adsProvider.IsAdReady(placement);
        }

        /// <summary>
        /// Hides a shown banner once ads are removed or the banner placement is disabled; otherwise
        /// it shows one if CanShow allows it.
        /// </summary>
        public void HandleBanner() {
            if (IsBannerShown) {
                if (noAdsModel.NoAds || !config.IsPlacementEnabled(AdPlacement.Banner)) {
                    adsProvider.HideBanner();
                }
            }
            else if (!IsBannerShown && !noAdsModel.NoAds && CanShow(AdPlacement.Banner)) {
                TryShowAd(AdPlacement.Banner);
            }
        }

        public bool TryShowAd(AdPlacement placement) {
            if (!CanShow(placement)) {
                return false;
            }
            
            bool adShowed = adsProvider.TryShowAd(placement);

            // Banners return before the counters and safeguard are touched, so showing one never
            // delays interstitials; their shown event comes later from OnBannerShown.
            if (placement.IsBanner()) {
                return adShowed;
            }

            if (adShowed) {
                if (placement.IsInterstitial()) {
                    ResetLevelCounter();
                    ResetTimeCounter();

                    // After the first interstitial the regular between-ads limits apply, and the
                    // banner delay drops to zero.
                    SetLimits(false);
                }
                
                safeguard.AdShown();
            }

            if (adShowed) {
                adShown.Dispatch(new AdShowData(placement, adsProvider.ProviderID));
            }

            return adShowed;
        }

        /// <summary>
        /// Reports a banner as both shown and finished in one step.
        /// </summary>
        private void OnBannerShown() {
            adShown.Dispatch(new AdShowData(AdPlacement.Banner, adsProvider.ProviderID));
            adComplete.Dispatch(new AdResultData(AdPlacement.Banner, AdResult.Finished, adsProvider.ProviderID));
        }

        public bool IsBannerShown {
            get { return adsProvider.IsBannerShown; }
        }

        /// <summary>
        /// The safeguard is updated before dispatch, so listeners already see CanShowAd governed by
        /// the 10-second gap after completion.
        /// </summary>
        private void HandleAdComplete(AdResultData data) {
            safeguard.AdComplete();

            adComplete.Dispatch(data);
        }

        private void OnAdsRemoved() {
            if (IsBannerShown) {
                adsProvider.HideBanner();
            }
        }

        private void SetLimits(bool isNew = false) {
            if (isNew) {
                levelsBeforeAd = config.levelsBeforeFirstAd;
                timeBeforeAd = config.timeBeforeFirstAd;
                // The banner limit is compared with absolute time since startup, so on first run
                // with timeBeforeFirstAd 30 a banner waits until 30 seconds after launch.
                timeBeforeBanner = config.timeBeforeFirstAd;
            }
            else {
                levelsBeforeAd = config.levelsBetweenAds;
                timeBeforeAd = config.timeBetweenAds;
                timeBeforeBanner = 0;
            }
        }

        private void ResetLevelCounter() {
            numLevelsSinceLastAd = 0;
        }

        private void ResetTimeCounter() {
            lastAdTime = Time.realtimeSinceStartup;
        }

        private bool CheckLevelLimit() {
            return numLevelsSinceLastAd >= levelsBeforeAd;
        }

        private bool CheckInterstitialTimeLimit() {
            // lastAdTime starts at 0, so before any interstitial the interval counts from startup.
            return Time.realtimeSinceStartup - lastAdTime >= timeBeforeAd;
        }

        private bool CheckBannerTimeLimit() {
            return Time.realtimeSinceStartup >= timeBeforeBanner;
        }

        private bool CheckAdPlayingSafeguard() {
            return safeguard.CanShowAd;
        }
    }
}
