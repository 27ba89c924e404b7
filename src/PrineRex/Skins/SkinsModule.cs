/*
 * Registers the skins feature. Both factories are bound to instances already in the scene, the
 * model and two signals become singletons, and each view is paired with its mediator.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Skins
{
    public class SkinsModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<SkinsCategoryFactory>().ToValue(Object.FindObjectOfType<SkinsCategoryFactory>());
            injectionBinder.Bind<SkinShopItemButtonFactory>().ToValue(Object.FindObjectOfType<SkinShopItemButtonFactory>());

            injectionBinder.Bind<ActiveSkinChangedSignal>().ToSingleton();
            injectionBinder.Bind<SkinUnlockedSignal>().ToSingleton();
            injectionBinder.Bind<SkinsModel>().ToSingleton();

            commandBinder.Bind<ToggleSkinSignal>().To<ToggleSkinCommand>();
            // An active-skin change runs both commands in order, so gameplay restarts whenever the
            // active skin changes.
            commandBinder.Bind<ActiveSkinChangedSignal>().To<SetTApiCurrentSkinCommand>().To<Gameplay.RestartGameplayCommand>();

            mediationBinder.BindView<SkinShopItemButton>().ToMediator<SkinShopItemButtonMediator>();
            mediationBinder.BindView<SkinsCategoryView>().ToMediator<SkinsCategoryMediator>();
            mediationBinder.BindView<SkinsShopView>().ToMediator<SkinsShopMediator>();
        }
    }
}
