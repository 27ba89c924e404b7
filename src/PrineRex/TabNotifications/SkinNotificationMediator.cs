/*
 * Shows the badge when the model's skin to notify for this category is this item, checking on
 * register and on every currency refresh. When the badge becomes visible, the model is marked
 * notified, which stops later skin badges.
 */
using PrineRex.Economy;
using PrineRex.Strange;

namespace PrineRex.TabNotifications
{
    public class SkinNotificationMediator : TapMediator<SkinNotification>
    {
        [Inject]
        private EconomyModel economyModel;

        [Inject]
        private SkinNotificationModel skinNotificationModel;

        public override void OnRegister()
        {
            economyModel.OnCurrencyRefresh += OnCurrencyRefresh;
            view.OnVisible += OnVisible;

            RefreshActive();
        }

        public override void OnRemove()
        {
            economyModel.OnCurrencyRefresh -= OnCurrencyRefresh;
            view.OnVisible -= OnVisible;
        }

        private void OnCurrencyRefresh(int change)
        {
            // The change amount is ignored, since only the current currency matters.
            RefreshActive();
        }

        private void OnVisible()
        {
            skinNotificationModel.SetSkinNotified();
        }

        private void RefreshActive()
        {
            view.SetActive(skinNotificationModel.GetSkinToNotify(view.SkinCategoryIndex) == view.SkinID);
        }
    }
}
