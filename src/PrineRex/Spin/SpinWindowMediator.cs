/*
 * When the wheel stops, it rechecks whether the double ad can show, so the window acts on current
 * state. It then claims the prize chosen when the window was built.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class SpinWindowMediator : TapMediator<SpinWindow>
    {
        [Inject]
        private SpinModel spinModel;

        [Inject]
        private IAdsModel adsModel;

        public override void OnRegister()
        {
            view.OnSpinComplete += OnSpinComplete;
        }

        public override void OnRemove()
        {
            view.OnSpinComplete -= OnSpinComplete;
        }

        private void OnSpinComplete()
        {
            view.SetCanDouble(adsModel.CanShow(AdPlacement.DoubleSpin, false));
            spinModel.ClaimPrize();
        }
    }
}
