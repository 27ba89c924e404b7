/*
 * Registers the ad signals, model and provider as singletons, binds signals to commands and starts
 * the ad system. Initialize runs the model's Init before the provider's, and each time the app
 * regains focus it dispatches a Focus placement request. TryShowAdCommand routes a requested
 * placement. Level and focus placements first give cross promotion a chance, and level placements
 * also give the rater a chance, before a real ad is tried. ConfigureBannerCommand runs on each
 * gameplay load to show or hide the banner and report its state.
 */
using PrineRex.Strange;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.Ads {
    public class AdsModule : ContextModule {
        public override void MapBindings() {
            injectionBinder.Bind<TryShowAdSignal>().ToSingleton();
            injectionBinder.Bind<AdShownSignal>().ToSingleton();
            injectionBinder.Bind<AdCompleteSignal>().ToSingleton();
            injectionBinder.Bind<AdsRemovedSignal>().ToSingleton();
            injectionBinder.Bind<BannerConfiguredSignal>().ToSingleton();
            injectionBinder.Bind<IAdsModel>().To<AdsModel>().ToSingleton();
            injectionBinder.Bind<IAdsProviderService>().To<AppodealAdsProviderService>().ToSingleton();

            BindSignalToCommand<TryShowAdSignal, TryShowAdCommand>();
            // Every ad completion, banners included, runs the command that hides the async loader
            // shown in TryShowAd.
            BindSignalToCommand<AdCompleteSignal, AsyncLoader.HideAsyncLoaderCommand>();
            BindSignalToCommand<Gameplay.LoadingGameplaySignal, ConfigureBannerCommand>();
        }

        public override void Initialize() {
            GetInstance<IAdsModel>().Init();
            GetInstance<IAdsProviderService>().Init();
            
            ApplicationFocusManager.ApplicationFocusChanged +=
                focus => {
                    if (focus) {
                        GetInstance<TryShowAdSignal>().Dispatch(AdPlacement.Focus);
                    }
                };
        }
    }

    public class TryShowAdSignal : TapSignal<AdPlacement> { }
    public class AdShownSignal : TapSignal<AdShowData> { }
    public class AdCompleteSignal : TapSignal<AdResultData> { }
    public class AdsRemovedSignal : TapSignal { }
    public class BannerConfiguredSignal : TapSignal<bool> { }
    
    public class ConfigureBannerCommand : TapCommand {
        [Inject]
        private IAdsModel adsModel;
        [Inject]
        private BannerConfiguredSignal bannerConfiguredSignal;
        
        public override void Execute() {
            adsModel.HandleBanner();
            
            // Dispatched after HandleBanner, so listeners get true only when a banner is marked
            // shown.
            bannerConfiguredSignal.Dispatch(adsModel.IsBannerShown);
        }
    }

    public class TryShowAdCommand : TapCommand {
        [Inject]
        private AdPlacement placement;
        [Inject]
        private IAdsModel adsModel;
        [Inject]
        private CrossPromo.CrossPromoModel crossPromoModel;
        [Inject]
        private Rater.RaterModel raterModel;
        [Inject]
        private Analytics.IAnalyticsService analyticsService;
        [Inject]
        private AsyncLoader.ShowAsyncLoaderSignal showAsyncLoader;
        [Inject]
        private LevelPacks.LevelPacksModel levelPacksModel;
        [Inject]
        private Gameplay.GameplayModel gameplayModel;

        public override void Execute() {
            switch (placement) {
                case AdPlacement.Focus:
                    HandleFocusPlacement();
                    break;
                case AdPlacement.Level:
                    HandleLevelPlacement();
                    break;
                default:
                    TryShowAd();
                    break;
            }
        }

        /// <summary>
        /// The last level of a pack with its reward unclaimed shows nothing. Otherwise the first of
        /// cross promo, rater or ad that shows ends the chain.
        /// </summary>
        private void HandleLevelPlacement() {
            if (levelPacksModel.IsLevelLastInPack(gameplayModel.currentLevel) &&
                !levelPacksModel.IsRewardClaimed(gameplayModel.currentLevel.first)) {
                return;
            }
            
            if (crossPromoModel.TryShowInterstitial()) {
                return;
            }
            
            if (raterModel.TryShowRater()) {
                return;
            }

            TryShowAd();
        }

        private void HandleFocusPlacement() {
            if (crossPromoModel.TryShowInterstitial()) {
                return;
            }

            TryShowAd();
        }

        private void TryShowAd() {
            // With ignoreFill true, the attempt is logged whenever pacing allows, even if no ad is
            // loaded, so the event counts attempts rather than shows.
            if (adsModel.CanShow(placement, true)) {
                analyticsService.LogEvent(
                    Analytics.AnalyticsEvent
                             .Create("AdTryShow")
                             .Parameter("placement", placement.ToString())
                             .DontLogTo("unity"));
            }
            
            // The loader appears only when an ad actually started; AdCompleteSignal later hides
            // it.
            if (adsModel.TryShowAd(placement)) {
                showAsyncLoader.Dispatch();
            }
        }
    }
}
