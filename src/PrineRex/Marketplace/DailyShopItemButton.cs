/*
 * View for the daily spin button. It greys its background when disabled, and it swaps between a
 * countdown and its label depending on the time left.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class DailyShopItemButton : TapButton
    {
        [SerializeField] private Text timeCounter;
        [SerializeField] private GameObject buttonText;
        [Space]
        [SerializeField] private Graphic background;
        [SerializeField] private Color disabledColor = Color.black;
        private Color baseBackgroundColor;

        protected override void Awake()
        {
            // Captured before base.Awake, so the setter below always has the authored colour to
            // restore.
            baseBackgroundColor = background.color;
            base.Awake();
        }

        /// <summary>
        /// The background turns to the disabled colour when disabled, and back to its own colour
        /// when enabled again.
        /// </summary>
        public override bool Interactable
        {
            // Without a CanvasGroup the button reports itself as interactable, though the setter
            // still recolours the background.
            get => CanvasGroup != null ? CanvasGroup.interactable : true;
            set
            {
                if(CanvasGroup != null)
                {
                    CanvasGroup.interactable = value;
                }

                background.color = value ? baseBackgroundColor : disabledColor;
            }
        }

        public void SetTime(float timeRemaining)
        {
            timeCounter.text = RemainingTimeParser.Parse(timeRemaining);
            // At zero or below the label replaces the countdown; for example 0 shows the label,
            // while 90 shows "1m 30s ".
            buttonText.SetActive(timeRemaining <= 0);
            timeCounter.gameObject.SetActive(timeRemaining > 0);
        }
    }
}
