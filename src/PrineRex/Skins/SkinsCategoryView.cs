/*
 * A category section that holds its item buttons under a container and shows a title; its index is
 * its sibling position.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Skins
{
    public class SkinsCategoryView : TapView
    {
        [SerializeField]
        private Transform container;

        [SerializeField]
        private Text title;

        public int Index
        {
            get { return transform.GetSiblingIndex(); }
        }

        public void SetTitle(string title)
        {
            this.title.text = title;
        }

        /// <summary>
        /// Reparents each button into the container in enumeration order and resets scale to one.
        /// SetParent keeps world scale by default, which can leave a different local scale.
        /// </summary>
        public void SetSkinButtons(IEnumerable<SkinShopItemButton> itemButtons)
        {
            foreach (var itemButton in itemButtons)
            {
                itemButton.transform.SetParent(container);
                itemButton.transform.localScale = Vector3.one;
            }
        }

        public IEnumerable<SkinShopItemButton> GetSkinButtons()
        {
            return container.GetComponentsInChildren<SkinShopItemButton>();
        }
    }
}
