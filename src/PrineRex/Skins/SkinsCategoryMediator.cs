/*
 * Fills a category view once, on registration: it builds that category's buttons and sets the
 * localized title, both keyed by the view's sibling index. It adds no listeners, so neither
 * changes afterwards.
 */
using PrineRex.Localization;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinsCategoryMediator : TapMediator<SkinsCategoryView>
    {
        [Inject]
        private SkinShopItemButtonFactory skinShopItemButtonFactory;

        [Inject]
        private SkinsConfig skinsConfig;

        [Inject]
        private LocalizationModel localizationModel;

        public override void OnRegister()
        {
            view.SetSkinButtons(skinShopItemButtonFactory.GetButtons(view.Index));
            view.SetTitle(localizationModel.GetString(skinsConfig.SkinCategories[view.Index].title));
        }
    }
}
