/*
 * Keeps one skin tile in sync with config and the skins model, and turns a tap into a toggle
 * request. Once registered, it refreshes the tile on every active-skin change, unlock or config
 * change, re-reading the item by the tile's category and sibling indices each time; removal
 * detaches all three listeners. A click dispatches ToggleSkinSignal with the category index and
 * item id, and the tile's own display changes only through Refresh.
 */
using PrineRex.Strange;

namespace PrineRex.Skins
{
    public class SkinShopItemButtonMediator : TapButtonMediator<SkinShopItemButton>
    {
        [Inject]
        private SkinsConfig skinsConfig;

        [Inject]
        private SkinsModel skinsModel;

        [Inject]
        private ToggleSkinSignal toggleSkin;

        [Inject]
        private ActiveSkinChangedSignal activeSkinChanged;

        [Inject]
        private SkinUnlockedSignal skinUnlocked;

        public override void OnRegister()
        {
            activeSkinChanged.AddListener(OnActiveSkinChanged);
            skinUnlocked.AddListener(OnSkinUnlocked);
            skinsConfig.OnChanged += OnConfigChanged;
            base.OnRegister();
            Refresh();
        }

        public override void OnRemove()
        {
            activeSkinChanged.RemoveListener(OnActiveSkinChanged);
            skinUnlocked.RemoveListener(OnSkinUnlocked);
            skinsConfig.OnChanged -= OnConfigChanged;
            base.OnRemove();
        }

        private void OnActiveSkinChanged(int categoryIndex, string skinID)
        {
            Refresh();
        }

        private void OnSkinUnlocked(int categoryIndex, string skinID)
        {
            Refresh();
        }

        private void OnConfigChanged(Config.AbstractConfig config)
        {
            Refresh();
        }

        /// <summary>
        /// SetData must run first because the unlock and active checks read view.ItemID, which it
        /// sets.
        /// </summary>
        private void Refresh()
        {
            var skinItem = skinsConfig.SkinCategories[view.CategoryIndex].SkinItems[view.Index];
            view.SetData(skinItem.id, skinItem.image);
            view.SetUnlocked(skinsModel.IsSkinUnlocked(view.ItemID));
            view.SetActive(skinsModel.GetActiveSkin(view.CategoryIndex) == view.ItemID);
            view.SetPriceString(skinItem.price.ToString());
        }

        protected override void OnClick()
        {
            toggleSkin.Dispatch(view.CategoryIndex, view.ItemID);
        }
    }
}
