/*
 * Lets the player double a spin prize by watching an ad. A click requests the DoubleSpin ad and
 * disables the button. When that placement completes, a finished result adds the prize again, and
 * any result closes the spin window half a second later.
 */
using PrineRex.Ads;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.Spin
{
    public class SpinDoubleButtonMediator : TapButtonMediator<SpinDoubleButton>
    {
        [Inject]
        private IAdsModel adsModel;

        [Inject]
        private AdCompleteSignal adComplete;

        [Inject]
        private SpinModel spinModel;

        [Inject]
        private WindowModel windowModel;

        public override void OnRegister()
        {
            adComplete.AddListener(OnAdComplete);
            base.OnRegister();
        }

        public override void OnRemove()
        {
            adComplete.RemoveListener(OnAdComplete);
            base.OnRemove();
        }

        private void OnAdComplete(AdResultData resultData)
        {
            // Completions for other placements are ignored, since each result names its placement.
            if (resultData.placement == AdPlacement.DoubleSpin)
            {
                if (resultData.result == AdResult.Finished)
                {
                    spinModel.DoublePrize();
                }
                Invoke("HideWindow", 0.5f);
            }
        }

        protected override void OnClick()
        {
            adsModel.TryShowAd(AdPlacement.DoubleSpin);
            view.Interactable = false;
        }

        private void HideWindow()
        {
            windowModel.Hide<SpinWindow>();
        }
    }
}
