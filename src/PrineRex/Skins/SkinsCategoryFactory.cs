/*
 * Creates one SkinsCategoryView per category in the skins config, in config order. Once parented
 * in that order, each view's sibling index can serve as its category index.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Skins
{
    public class SkinsCategoryFactory : TapFactory<SkinsCategoryView>
    {
        [Inject]
        private SkinsConfig skinsConfig;

        public List<SkinsCategoryView> GetCategories()
        {
            List<SkinsCategoryView> categories = new List<SkinsCategoryView>(skinsConfig.SkinCategories.Count);
            foreach (var category in skinsConfig.SkinCategories)
            {
                categories.Add(GetInstance());
            }
            return categories;
        }
    }
}
