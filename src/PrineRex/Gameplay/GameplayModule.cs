/*
 * Registers the gameplay feature with the injection context: models and signals as singletons,
 * signals mapped to the commands they trigger, and views paired with their mediators. Initialize
 * runs after these bindings and starts HintsModel, which subscribes it to the load and tab
 * signals.
 */
using DG.Tweening;
using PrineRex.AsyncLoader;
using PrineRex.Audio;
using PrineRex.Economy;
using PrineRex.Gameplay.UI;
using PrineRex.LevelPacks;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineRex.Gameplay
{
	public class GameplayModule : ContextModule
	{
		public GameplayModule()
		{
		}

		public override void MapBindings()
		{
			injectionBinder.Bind<GameplayModel>().ToSingleton();
			injectionBinder.Bind<HintsModel>().ToSingleton();
			injectionBinder.Bind<LoadGameplaySignal>().ToSingleton();
			injectionBinder.Bind<GameplayLoadedSignal>().ToSingleton();
			injectionBinder.Bind<StarsChangedSignal>().ToSingleton();
			injectionBinder.Bind<GameplayWonSignal>().ToSingleton();
			injectionBinder.Bind<ContinueGameplaySignal>().ToSingleton();
			injectionBinder.Bind<RestartGameplaySignal>().ToSingleton();
			injectionBinder.Bind<HintsCTARefreshSignal>().ToSingleton();
			commandBinder.Bind<ContinueGameplaySignal>().To<ContinueGameplayCommand>();
			commandBinder.Bind<RestartGameplaySignal>().To<RestartGameplayCommand>();
			commandBinder.Bind<LoadGameplaySignal>().To<LoadGameplayCommand>();
			// Each win dispatched by GameplayModel runs the save command.
			commandBinder.Bind<GameplayWonSignal>().To<SaveLevelCompletedCommand>();
			// Both hint signals run the same command, so activation and deactivation share one
			// handler.
			commandBinder.Bind<HintActivatedSignal>().To<DispatchTApiHintCommand>();
			commandBinder.Bind<HintDeactivatedSignal>().To<DispatchTApiHintCommand>();
			commandBinder.Bind<ToggleHintSignal>().To<ToggleHintCommand>();
			// LoadingGameplaySignal is dispatched as each level load begins in GameplayModel, so
			// the skin command runs at the start of every load.
			commandBinder.Bind<LoadingGameplaySignal>().To<Skins.SetTApiCurrentSkinCommand>();
			mediationBinder.BindView<FrameworkCamera>().ToMediator<FrameworkCameraMediator>();
			mediationBinder.BindView<GameplayView>().ToMediator<GameplayMediator>();
			mediationBinder.BindView<RestartButton>().ToMediator<RestartButtonMediator>();
			mediationBinder.BindView<HintsButton>().ToMediator<HintsButtonMediator>();
			mediationBinder.BindView<GameplayUIView>().ToMediator<GameplayUIMediator>();
			mediationBinder.BindView<GameplayStarsView>().ToMediator<GameplayStarsMediator>();
			mediationBinder.BindView<GameplayContinueButton>().ToMediator<GameplayContinueButtonMediator>();
			mediationBinder.BindView<LevelNumberView>().ToMediator<LevelNumberMediator>();
		}

		public override void Initialize()
		{
			injectionBinder.GetInstance<HintsModel>().Init();
		}
	}
}
