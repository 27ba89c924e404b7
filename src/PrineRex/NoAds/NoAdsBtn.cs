/*
 * View for the remove-ads purchase button. It holds the price label and the analytics source that
 * the mediator reports when the button is tapped.
 */
using PrineRex.Analytics;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.NoAds
{
    public class NoAdsBtn : TapButton
    {
        [SerializeField] private IAPSource source;
        [SerializeField] private Text priceText;

        public void SetPrice(string priceString)
        {
            priceText.text = priceString;
        }

        public IAPSource Source => source;
    }
}
