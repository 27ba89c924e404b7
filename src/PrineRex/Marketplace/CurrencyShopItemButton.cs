/*
 * View for one purchasable currency pack. Its mediator fills in the count, price, promo multiplier
 * and no-ads label, and reads back the item id and the button's position among its siblings.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class CurrencyShopItemButton : TapButton
    {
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
        /// The mediator uses this as an index into EconomyConfig.CurrencyItems, so the button order
        /// under the parent must follow that list.
        /// </summary>
        public int Index => transform.GetSiblingIndex();
    }
}
