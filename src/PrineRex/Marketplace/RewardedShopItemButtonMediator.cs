/*
 * Drives the rewarded-ad currency button. Each frame it enables the button from ad availability
 * and the cooldown, a click requests a Currency-placement ad, and a finished ad for that placement
 * asks the economy model to grant the reward. The amount shown comes from EconomyConfig and is
 * refreshed when the config changes.
 */
using PrineRex.Ads;
using PrineRex.Config;
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.Marketplace
{
    public class RewardedShopItemButtonMediator : TapButtonMediator<RewardedShopItemButton>
    {
        [Inject] private IAdsModel adsModel;
        [Inject] private EconomyConfig economyConfig;
        [Inject] private AdCompleteSignal adCompleteSignal;
        [Inject] private EconomyModel economyModel;

        public override void OnRegister()
        {
            economyConfig.OnChanged += OnConfigChanged;
            adCompleteSignal.AddListener(OnAdComplete);
            base.OnRegister();
            Refresh();
        }

        public override void OnRemove()
        {
            economyConfig.OnChanged -= OnConfigChanged;
            adCompleteSignal.RemoveListener(OnAdComplete);
            base.OnRemove();
        }

        private void Update()
        {
            // Example: with an ad ready and isTimeLimited set, 30 seconds left keeps the button
            // disabled and 0 enables it; without isTimeLimited only ad availability counts.
            view.Interactable = adsModel.CanShow(AdPlacement.Currency, false) && (!view.isTimeLimited || economyModel.RewardedTimeRemaining <= 0);
            // Passing 0 for buttons without the cooldown hides the countdown and shows the icon.
            view.SetTime(view.isTimeLimited ? economyModel.RewardedTimeRemaining : 0);
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            Refresh();
        }

        private void OnAdComplete(AdResultData data)
        {
            if(data.placement == AdPlacement.Currency && data.result == AdResult.Finished)
            {
                economyModel.TryAddRewardedCurrency(view.isTimeLimited);
            }
        }
        
        private void Refresh()
        {
            view.SetData(economyConfig.rewardedCurrencyAmount);
        }

        protected override void OnClick()
        {
            adsModel.TryShowAd(AdPlacement.Currency);
        }
    }
}
