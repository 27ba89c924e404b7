/*
 * Registers the purchase feature: signals, the model and the Unity IAP service as singletons, the
 * restore button's mediator, and the purchase commands. Initialize starts IAPModel once these
 * bindings exist.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.IAP
{
	public class IAPModule : ContextModule
	{
		public IAPModule()
		{
		}

		public override void MapBindings()
		{
			injectionBinder.Bind<IAPInitializedSignal>().ToSingleton();
			injectionBinder.Bind<PurchaseInitiatedSignal>().ToSingleton();
			injectionBinder.Bind<PurchaseCompleteSignal>().ToSingleton();
			injectionBinder.Bind<IAPModel>().ToSingleton();
			injectionBinder.Bind<IIAPService>().To<UnityIAPService>().ToSingleton();
			mediationBinder.Bind<RestorePurchasesBtn>().To<RestorePurchasesBtnMediator>();
			commandBinder.Bind<PurchaseCompleteSignal>().To<TryConsumeMarketProductCommand>().To<TryConsumeNoAdsCommand>();
			// The async loader shows from the start of a purchase until it completes, whatever the
			// result.
			this.BindSignalToCommand<PurchaseInitiatedSignal, AsyncLoader.ShowAsyncLoaderCommand>();
			this.BindSignalToCommand<PurchaseCompleteSignal, AsyncLoader.HideAsyncLoaderCommand>();
		}

		public override void Initialize()
		{
			this.GetInstance<IAPModel>().Init();
		}
	}
}
