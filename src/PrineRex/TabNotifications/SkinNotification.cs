/*
 * Badge attached to a skin shop item. It exposes that button's ItemID and CategoryIndex so its
 * mediator can tell whether this item is the one to flag.
 */
using PrineRex.Skins;
using UnityEngine;

namespace PrineRex.TabNotifications
{
    public class SkinNotification : UINotification
    {
        [SerializeField] private SkinShopItemButton button;

        public string SkinID
        {
            get { return button.ItemID; }
        }

        public int SkinCategoryIndex
        {
            get { return button.CategoryIndex; }
        }
    }
}
