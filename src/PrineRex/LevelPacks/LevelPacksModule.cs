/*
 * Registers the level pack screen with the context. It binds two button factories taken from the
 * scene, a single LevelPacksModel, the show, hide, info-refresh pause and unlocked signals as
 * singletons, and mediators for the pack list, pack, info, pack button and level button views.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.LevelPacks {

    public class LevelPacksModule : ContextModule {

        /// <summary>
        /// The factories are scene objects found at binding time. The signals are bound here, before
        /// later modules hang commands on LevelPackUnlockedSignal.
        /// </summary>
        public override void MapBindings() {
            // FindObjectOfType gives null when no active object of the type exists, so each
            // factory must already be in the scene when bindings are mapped.
            injectionBinder.Bind<LevelButtonFactory>().ToValue(Object.FindObjectOfType<LevelButtonFactory>());
            injectionBinder.Bind<LevelPackButtonFactory>().ToValue(Object.FindObjectOfType<LevelPackButtonFactory>());

            injectionBinder.Bind<LevelPacksModel>().ToSingleton();
            injectionBinder.Bind<ShowLevelPackSignal>().ToSingleton();
            injectionBinder.Bind<HideLevelPackSignal>().ToSingleton();
            injectionBinder.Bind<SetLevelPackInfoRefreshPauseSignal>().ToSingleton();
            injectionBinder.Bind<LevelPackUnlockedSignal>().ToSingleton();

            mediationBinder.BindView<LevelPacksView>().ToMediator<LevelPacksMediator>();
            mediationBinder.BindView<LevelPackView>().ToMediator<LevelPackMediator>();
            mediationBinder.BindView<LevelPackInfoView>().ToMediator<LevelPackInfoMediator>();
            mediationBinder.BindView<LevelPackButton>().ToMediator<LevelPackButtonMediator>();
            mediationBinder.BindView<LevelButton>().ToMediator<LevelButtonMediator>();
        }

    }

}
