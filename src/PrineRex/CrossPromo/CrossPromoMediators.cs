/*
 * Mediators that drive cross-promo buttons. On registration each one checks
 * CrossPromoModel.CanShow for its view's placement and shows or hides the view. When the view is
 * shown, it assigns a game picked by the model and logs a show event. A click logs, opens the
 * game's URL and marks the game clicked, so it drops out of later picks. The plain mediator first
 * logs a try-show event when its placement is enabled in config. The market variant refreshes
 * again every time the Marketplace tab is shown.
 */
using JetBrains.Annotations;
using PrineRex.Analytics;
using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    public abstract class AbstractCrossPromoPlacementMediator<T> : TapButtonMediator<T> where T : CrossPromoPlacementView
    {
        [Inject] protected CrossPromoModel crossPromoModel;
        [Inject] protected IAnalyticsService analyticsService;

        public override void OnRegister()
        {
            base.OnRegister();
            RefreshCrossPromo();
        }

        protected void RefreshCrossPromo()
        {
            bool isCrossPromoEnabled = crossPromoModel.CanShow(view.placement);
            
            // The view is toggled before Data is set, and Data is only assigned when the placement
            // can show.
            view.SetEnabled(isCrossPromoEnabled);

            if (isCrossPromoEnabled)
            {
                var data = crossPromoModel.GetData();
                view.Data = data;
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoShow").Parameter("placement", view.placement.ToString()).Parameter("gameName", data.gameName).Parameter("imageUrl", data.GetImageUrl(view.placement)).DontLogTo("unity"));
            }
        }

        protected override void OnClick()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoClick").Parameter("placement", view.placement.ToString()).Parameter("gameName", view.Data.gameName).Parameter("imageUrl", view.Data.GetImageUrl(view.placement)));
            Application.OpenURL(view.Data.url);
            // Marking the game clicked after opening the URL saves it, so CanShow and the
            // randomizers skip this game from now on.
            crossPromoModel.SetClicked(view.Data);
        }
    }
    
    public class CrossPromoPlacementMediator : AbstractCrossPromoPlacementMediator<CrossPromoPlacementView>
    {
        [Inject] private CrossPromoConfig crossPromoConfig;
        
        public override void OnRegister()
        {
            // Logged before base.OnRegister so that the try-show event precedes any show event
            // from RefreshCrossPromo.
            if (crossPromoConfig.IsPlacementEnabled(view.placement))
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoTryShow").Parameter("placement", view.placement.ToString()).DontLogTo("unity"));
            }
            base.OnRegister();
        }
    }

    public class MarketCrossPromoPlacementMediator : AbstractCrossPromoPlacementMediator<MarketCrossPromoPlacementView>
    {
        [Inject] private TabShowingSignal tabShowing;
        [Inject] private CrossPromoConfig crossPromoConfig;
        
        public override void OnRegister()
        {
            tabShowing.AddListener(OnTabShowing);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            // Unsubscribes so that tab changes no longer reach this mediator after it is removed.
            tabShowing.RemoveListener(OnTabShowing);
            base.OnRemove();
        }
        
        private void OnTabShowing(TabType tabType)
        {
            if (tabType == TabType.Marketplace && crossPromoConfig.IsPlacementEnabled(view.placement))
            {
                analyticsService.LogEvent(AnalyticsEvent.Create("CrossPromoTryShow").Parameter("placement", view.placement.ToString()).DontLogTo("unity"));
                RefreshCrossPromo();
            }
        }
    }
}
