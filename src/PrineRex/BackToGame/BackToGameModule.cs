/*
 * Binds the back-to-game model and signals as singletons and pairs each view with its mediator.
 * Initialize then subscribes the model to tab and level pack signals.
 */
using PrineRex.Strange;


namespace PrineRex.BackToGame
{
    public class BackToGameModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<BackToGameModel>().ToSingleton();
            injectionBinder.Bind<ShowBackToGameSignal>().ToSingleton();
            injectionBinder.Bind<HideBackToGameSignal>().ToSingleton();

            mediationBinder.BindView<BackToGameView>().ToMediator<BackToGameMediator>();
            mediationBinder.BindView<BackToGameButton>().ToMediator<BackToGameButtonMediator>();
            mediationBinder.BindView<CloseBackToGameButton>().ToMediator<CloseBackToGameButtonMediator>();
        }


        public override void Initialize()
        {
            // Runs after the bindings are mapped, since Init uses the model's injected signals.
            injectionBinder.GetInstance<BackToGameModel>().Init();
        }
    }
}
