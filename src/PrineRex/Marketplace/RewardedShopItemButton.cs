/*
 * View for the ad-rewarded currency button. Its mediator sets the reward amount, the interactable
 * state and the cooldown time. The view recolours its background and icon, and it swaps the icon
 * for a countdown.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class RewardedShopItemButton : TapButton
    {
        [SerializeField] private Text currencyAmount;
        [SerializeField] private Text timeCounter;
        [SerializeField] private Graphic buttonIcon;
        [SerializeField] private Graphic background;
        /// <summary>
        /// The mediator reads this to decide whether the rewarded cooldown gates the button and
        /// drives the countdown.
        /// </summary>
        public bool isTimeLimited;

        [SerializeField] private Color disabledColor = Color.black;
        /// <summary>
        /// Black marks the icon colour as not yet captured; the setter captures it the first time
        /// it runs.
        /// </summary>
        private Color baseIconColor = Color.black;
        private Color baseBackgroundColor;

        protected override void Awake()
        {
            baseBackgroundColor = background.color;
            base.Awake();
        }

        public override bool Interactable
        {
            get => CanvasGroup != null ? CanvasGroup.interactable : true;
            set
            {
                if (CanvasGroup != null)
                {
                    CanvasGroup.interactable = value;
                }

                background.color = value ? baseBackgroundColor : disabledColor;

                // The capture happens before the icon is recoloured below, so the stored colour is
                // the icon's own and not disabledColor.
                if(baseIconColor == Color.black)
                {
                    baseIconColor = buttonIcon.color;
                }
                // The icon goes back to its captured colour when enabled, as the background does.
                buttonIcon.color = value ? baseIconColor : disabledColor;
            }
        }

        public void SetData(int amount)
        {
            currencyAmount.text = "x" + amount;
        }

        public void SetTime(float timeRemaining)
        {
            timeCounter.text = RemainingTimeParser.Parse(timeRemaining);
            buttonIcon.gameObject.SetActive(timeRemaining <= 0);
            timeCounter.gameObject.SetActive(timeRemaining > 0);
        }
    }
}
