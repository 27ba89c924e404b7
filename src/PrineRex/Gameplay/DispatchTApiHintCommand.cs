/*
 * Forwards HintsModel's current state to TApi. It fires HintsActivated when a hint is active and
 * HintsDeactivated otherwise, so exactly one fires per run.
 */
using PrineRex.Api;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;

namespace PrineRex.Gameplay
{
    public class DispatchTApiHintCommand : TapCommand
    {
        [Inject] private HintsModel hintsModel;
            
        public override void Execute()
        {
            if (hintsModel.IsHintActive)
            {
                TApi.HintsActivated.Dispatch();
            }
            else
            {
                TApi.HintsDeactivated.Dispatch();
            }
        }
    }
}
