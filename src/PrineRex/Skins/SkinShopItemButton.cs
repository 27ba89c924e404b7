/*
 * A tappable shop tile for one skin that shows the skin image and price. It swaps between a price
 * label and an active-state toggle depending on whether the skin is unlocked. Its item index and
 * category index come from its place in the hierarchy rather than from stored data, and the
 * mediator uses them to look up config.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Skins
{
    public class SkinShopItemButton : TapButton
    {
        [SerializeField]
        private Image skinBackground;

        [SerializeField]
        private GameObject priceGO;

        [SerializeField]
        private Text priceText;

        [SerializeField]
        private TapToggle activeToggle;

        private string itemID;

        public string ItemID { get { return itemID; } }

        /// <summary>
        /// The item index is the sibling position, so tiles must sit in the same order as the
        /// category's SkinItems list.
        /// </summary>
        public int Index
        {
            get { return transform.GetSiblingIndex(); }
        }

        public int CategoryIndex
        {
            get { return GetComponentInParent<SkinsCategoryView>().transform.GetSiblingIndex(); }
        }

        /// <summary>
        /// Starts locked so the price shows until the mediator's first refresh.
        /// </summary>
        protected override void Awake()
        {
            SetUnlocked(false);
            base.Awake();
        }

        public void SetData(string itemID, Sprite skinBackground)
        {
            this.itemID = itemID;
            this.skinBackground.sprite = skinBackground;
        }

        public void SetPriceString(string priceString)
        {
            priceText.text = priceString;
        }

        public void SetUnlocked(bool unlocked)
        {
            activeToggle.gameObject.SetActive(unlocked);
            priceGO.SetActive(!unlocked);
        }

        public void SetActive(bool active)
        {
            activeToggle.SetActive(active);
        }
    }
}
