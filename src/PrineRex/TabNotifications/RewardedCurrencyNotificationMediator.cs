/*
 * Each frame turns the rewarded currency badge on when the rewarded timer has reached zero or
 * below and an ad can show at the Currency placement, and turns it off otherwise.
 */
using PrineRex.Ads;
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
    public class RewardedCurrencyNotificationMediator : TapMediator<RewardedCurrencyNotification>
    {
        [Inject]
        private EconomyModel economyModel;

        [Inject]
        private IAdsModel adsModel;

        private void Update()
        {
            view.SetActive((economyModel.RewardedTimeRemaining <= 0) && adsModel.CanShow(AdPlacement.Currency, false));
        }
    }
}
