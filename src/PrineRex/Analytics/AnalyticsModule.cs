/*
 * Registers the analytics stack with the Strange context. MapBindings makes AnalyticsModel the
 * single IAnalyticsService and wires game, window, purchase, ad, tab and deep-link signals to
 * commands that log events. Initialize then fills that model with a Firebase service, when its
 * dependency check passes, and a Unity service, and it creates the GameAnalytics object.
 */
using GameAnalyticsSDK.Events;
using strange.extensions.mediation.api;
using PrineRex.Ads;
using PrineRex.BackToGame;
using PrineRex.Gameplay;
using PrineRex.IAP;
using PrineRex.InstallSource;
using PrineRex.LevelPacks;
using PrineRex.LocalNotifications;
using PrineRex.Marketplace;
using PrineRex.NoAds;
using PrineRex.Rater;
using PrineRex.Settings;
using PrineRex.Skins;
using PrineRex.Spin;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Tools;
using PrineRex.Utils.UI;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class AnalyticsModule : ContextModule
	{
		#region Methods

		/// <summary>
		/// The WindowShownSignal bindings each run on every window show; every command
		/// filters by its own window type.
		/// </summary>
		public override void MapBindings()
		{
			// This must stay a singleton bound to AnalyticsModel: Initialize casts the instance
			// back to AnalyticsModel, and every command has to share its one service list.
			injectionBinder.Bind<IAnalyticsService>().To<AnalyticsModel>().ToSingleton();

			BindSignalToCommand<GameplayLoadedSignal, GameStartAnalyticsCommand>();
			BindSignalToCommand<GameplayWonSignal, GameEndAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, NoAdsWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, NoCurrencyWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, RaterWindowShowAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, SpinWindowShowAnalyticsCommand>();
			BindSignalToCommand<PurchaseInitiatedSignal, PurchaseInitiatedAnalyticsCommand>();
			BindSignalToCommand<PurchaseCompleteSignal, PurchaseCompleteAnalyticsCommand>();
			BindSignalToCommand<WindowShownSignal, SettingsWindowAnalyticsCommand>();
			BindSignalToCommand<ShowBackToGameSignal, BackToGameAnalyticsCommand>();
			BindSignalToCommand<AdShownSignal, AdShownAnalyticsCommand>();
			BindSignalToCommand<AdCompleteSignal, AdCompleteAnalyticsCommand>();
			BindSignalToCommand<NotificationClickedSignal, NotificationClickedAnalyticsEvent>();
			BindSignalToCommand<TabShowingSignal, TabChangeAnalyticsCommand>();
			BindSignalToCommand<SkinUnlockedSignal, SkinUnlockedAnalyticsCommand>();
			BindSignalToCommand<LevelPackUnlockedSignal, LevelPackUnlockedAnalyticsCommand>();
			BindSignalToCommand<InstallSourceSetSignal, DeepLinkInitializedAnalyticsCommand>();
			BindSignalToCommand<DeepLinkCallbackSignal, DeepLinkCallbackAnalyticsCommand>();
			// Pairs each UrlButton view with UrlButtonMediator, which logs its clicks.
			mediationBinder.Bind<UrlButton>().To<UrlButtonMediator>();
		}

		public override void Initialize()
		{
			// The cast relies on the binding made in MapBindings; services added below receive
			// events in this order, Firebase before Unity.
			var analyticsModel = (AnalyticsModel)GetInstance<IAnalyticsService>();

			// When the Firebase dependency check fails, Unity is the only service added here.
			if (FirebaseDependencies.Check())
				analyticsModel.AddService(new FirebaseAnalyticsService());
			analyticsModel.AddService(new UnityAnalyticsService());

			InitializeAppsFlyer();
			InitializeGameAnalytics();
		}

		private void InitializeGameAnalytics()
		{
			// The components are added to one new GameObject before GameAnalytics.Initialize is
			// called.
			var gaGo = new GameObject("GameAnalytics");
			gaGo.AddComponent<GA_SpecialEvents>();
			gaGo.AddComponent<GameAnalyticsSDK.GameAnalytics>();
			gaGo.AddComponent<DontDestroyOnLoad>();
			GameAnalyticsSDK.GameAnalytics.Initialize();
		}

		private void InitializeAppsFlyer()
		{
		}

		#endregion
	}
}
