/*
 * Loads the injected (pack, level) tuple through GameplayModel.LoadLevel. The tuple type matches
 * LoadGameplaySignal's payload.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class LoadGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        [Inject] private Tuple<int, int> level;
        
        public override void Execute()
        {
            gameplayModel.LoadLevel(level);
        }
    }
}
