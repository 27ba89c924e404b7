/*
 * Records a win by passing the injected win data's pack, level and star count to
 * LevelPacksModel.SetLevelCompleted; totalStars is not passed.
 */
using PrineRex.LevelPacks;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class SaveLevelCompletedCommand : TapCommand
    {
        [Inject] private GameplayWinData gameplayWinData;
        [Inject] private LevelPacksModel levelPacksModel;
        
        public override void Execute()
        {
            levelPacksModel.SetLevelCompleted(gameplayWinData.packID, gameplayWinData.levelID, gameplayWinData.stars);
        }
    }
}
