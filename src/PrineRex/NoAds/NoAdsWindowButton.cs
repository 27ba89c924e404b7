/*
 * View for a purchase button in the no-ads window. withCurrency picks between the plain remove-ads
 * offer and the bundle that also gives currency; only the bundle uses the currency text and the
 * promo star.
 */
using PrineRex.Analytics;
using PrineRex.Marketplace;
using PrineRex.Strange;
using PrineRex.Utils.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.NoAds
{
    public class NoAdsWindowButton : TapButton
    {
        [SerializeField] private Text priceText;

        public bool withCurrency;
        [SerializeField, Conditional(nameof(withCurrency))] private Text currencyText;
        [SerializeField, Conditional(nameof(withCurrency))] private PromoStar promoStar;

        public void SetValue(float value)
        {
            // Both setters skip their field when it is unset, so the plain variant can leave it
            // empty.
            if(promoStar != null)
            {
                promoStar.SetValue(value);
            }
        }

        public void SetPrice(string priceString)
        {
            priceText.text = priceString;
        }

        public void SetCurrencyAmount(int amount)
        {
            if (currencyText != null)
            {
                currencyText.text = "+" + amount;
            }
        }
    }
}
