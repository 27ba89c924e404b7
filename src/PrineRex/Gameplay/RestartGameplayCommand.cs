/*
 * Restarts the current level by delegating to GameplayModel.RestartLevel and holds no state of its
 * own.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class RestartGameplayCommand : TapCommand
    {
        [Inject] private GameplayModel gameplayModel;
        
        public override void Execute()
        {
            gameplayModel.RestartLevel();
        }
    }
}
