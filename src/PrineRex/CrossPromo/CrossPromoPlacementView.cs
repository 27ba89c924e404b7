/*
 * Button view for one cross-promo slot. Its placement field chooses which of the game's sprites it
 * displays, while the mediator shows or hides it and assigns the game.
 */
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.CrossPromo
{
    public class CrossPromoPlacementView : TapButton
    {
        public CrossPromoPlacement placement;
        [SerializeField] private Image image;
        [SerializeField] private bool animateClick;
        
        private CrossPromoData data;
        
        public CrossPromoData Data
        {
            get => data;
            set
            {
                data = value;
                // Null data clears the image instead of keeping the previous game's sprite.
                if (data != null)
                {
                    image.sprite = data.GetSprite(placement);
                }
                else
                {
                    image.sprite = null;
                }
            }
        }

        public void SetEnabled(bool enabled)
        {
            gameObject.SetActive(enabled);
        }

        public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Base press handling runs only when animateClick is set. With it off, pointer down
            // and pointer up skip TapButton's handling entirely.
            if (animateClick)
            {
                base.OnPointerUp(eventData);
            }
        }
        
        public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (animateClick)
            {
                base.OnPointerDown(eventData);
            }
        }
    }
}
