/*
 * Builds the shop's category views on registration. The first time the skins tab is shown, it
 * animates the scroll to the top (normalized 1); later showings leave the scroll where the player
 * left it.
 */
using PrineRex.Strange;
using PrineRex.Tab;

namespace PrineRex.Skins
{
    public class SkinsShopMediator : TapMediator<SkinsShopView>
    {
        [Inject]
        private SkinsCategoryFactory skinsCategoryFactory;

        [Inject]
        private TabShownSignal tabShown;

        private bool scrolled;

        public override void OnRegister()
        {
            tabShown.AddListener(OnTabShown);
            view.SetCategories(skinsCategoryFactory.GetCategories());
        }

        public override void OnRemove()
        {
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnTabShown(TabType tabType)
        {
            if (tabType == TabType.Skins && !scrolled)
            {
                view.SetScrollPosition(1f);
                scrolled = true;
            }
        }
    }
}
