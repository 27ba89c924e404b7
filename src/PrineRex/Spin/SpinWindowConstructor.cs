/*
 * Fills a new SpinWindow with all prize amounts, the index the model picks for this spin, and
 * whether a double-prize ad can show now. Calling GetPrizeIndex here sets which prize ClaimPrize
 * will later pay.
 */
using JetBrains.Annotations;
using PrineRex.Ads;
using PrineRex.Windows;

namespace PrineRex.Spin
{
    [UsedImplicitly]
    public class SpinWindowConstructor : IWindowConstructor<SpinWindow>
    {
        [Inject]
        private SpinModel spinModel;

        [Inject]
        private SpinConfig spinConfig;

        [Inject]
        private IAdsModel adsModel;

        private readonly bool isDailySpin;

        public SpinWindowConstructor(bool isDailySpin)
        {
            this.isDailySpin = isDailySpin;
        }

        public void Construct(SpinWindow window)
        {
            window.SetData(spinConfig.GetPrizesArray(), spinModel.GetPrizeIndex(isDailySpin));
            window.SetCanDouble(adsModel.CanShow(AdPlacement.DoubleSpin, false));
        }
    }
}
