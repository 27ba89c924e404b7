/*
 * Root context of the framework. The constructor hands the given MonoBehaviour to the TapContext
 * base, and AddModules lists every feature module, with Config first. The shown modules do their
 * binding and initialization in their own MapBindings and Initialize. The context's own
 * MapBindings and PostBindings therefore add nothing.
 */
using JetBrains.Annotations;
using PrineRex.Strange;
using UnityEngine;


namespace PrineRex.Context
{

    [UsedImplicitly]
    public class FrameworkContext : TapContext<FrameworkContextInitializer>
    {
        public FrameworkContext(MonoBehaviour view) : base(view)
        { }


        protected override void AddModules()
        {
            // ConfigModule's Initialize binds config assets by type, including the
            // AudioClipsConfig that PlaySfxCommand injects.
            this.Add<Config.ConfigModule>();
            this.Add<LayoutContainer.LayoutContainerModule>();
            this.Add<Windows.WindowModule>();
            this.Add<LevelPacks.LevelPacksModule>();
            this.Add<Gameplay.GameplayModule>();
            this.Add<UI.UIModule>();
            this.Add<Tab.TabModule>();
            this.Add<Result.ResultModule>();
            this.Add<AsyncLoader.AsyncLoaderModule>();
            this.Add<Economy.EconomyModule>();
            this.Add<Skins.SkinsModule>();
            this.Add<Marketplace.MarketplaceModule>();
            this.Add<Settings.SettingsModule>();
            this.Add<LevelPackEconomy.LevelPackEconomyModule>();
            this.Add<BackToGame.BackToGameModule>();
            this.Add<QuitGame.QuitGameModule>();
            this.Add<FTUE.FTUEModule>();
            this.Add<CrossPromo.CrossPromoModule>();
            this.Add<LocalNotifications.LocalNotificationsModule>();
            this.Add<InstallSource.InstallSourceModule>();
            this.Add<Rater.RaterModule>();
            this.Add<Localization.LocalizationModule>();
            this.Add<Ads.AdsModule>();
            this.Add<NoAds.NoAdsModule>();
            // AudioModule maps AdShownSignal and AdCompleteSignal to the music mute and restore
            // commands.
            this.Add<Audio.AudioModule>();
            this.Add<IAP.IAPModule>();
            this.Add<Analytics.AnalyticsModule>();
            this.Add<Spin.SpinModule>();
            this.Add<TabNotifications.TabNotificationsModule>();
            this.Add<Libring.LibringModule>();
        }


        protected override void MapBindings()
        {
        }


        protected override void PostBindings()
        {
        }
    }
}
