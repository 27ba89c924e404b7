/*
 * Creates one SkinShopItemButton per skin item of a category through the base factory. The buttons
 * come back empty, and their mediators later fill them from config by position.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Skins
{
    public class SkinShopItemButtonFactory : TapFactory<SkinShopItemButton>
    {
        [Inject]
        private SkinsConfig skinsConfig;

        public List<SkinShopItemButton> GetButtons(int categoryIndex)
        {
            List<SkinShopItemButton> buttons = new List<SkinShopItemButton>(skinsConfig.SkinCategories.Count);
            foreach (var shopItem in skinsConfig.SkinCategories[categoryIndex].SkinItems)
            {
                buttons.Add(GetInstance());
            }
            return buttons;
        }
    }
}
