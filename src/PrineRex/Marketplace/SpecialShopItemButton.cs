/*
 * View for the special pack button. It holds the same fields as CurrencyShopItemButton, but it
 * carries an analytics source set in the Inspector and does not rely on its sibling position.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class SpecialShopItemButton : TapButton
    {
        [SerializeField] private IAPSource source;
        [Space]
        [SerializeField] private Text priceText;
        [SerializeField] private Text counter;
        [SerializeField] private GameObject noAdsLabel;

        private string itemID;
        [SerializeField] private PromoStar promoStar;

        public void SetData(string itemID, int amount, bool noAds, float value)
        {
            this.itemID = itemID;
            counter.text = "x" + amount;
            noAdsLabel.SetActive(noAds);
            promoStar.SetValue(value);
        }

        public void SetPriceString(string priceString)
        {
            priceText.text = priceString;
        }

        public string ItemID => itemID;

        /// <summary>
        /// The mediator copies this to AnalyticsDataHelper.iapSource before a purchase.
        /// </summary>
        public IAPSource Source => source;
    }
}
