/*
 * Signal raised on a win, carrying GameplayWinData. The data's fields are readonly and set only in
 * the constructor, so one instance reaches every listener unchanged. SaveLevelCompletedCommand
 * reads the pack, level and stars from it.
 */
using PrineRex.Strange;
using UnityEngine.Events;

namespace PrineRex.Gameplay
{
    public class GameplayWonSignal : TapSignal<GameplayWinData>
    {}

    public class GameplayWinData
    {
        public readonly int packID;
        public readonly int levelID;
        public readonly int stars;
        public readonly int totalStars;

        public GameplayWinData(int packID, int levelID, int stars, int totalStars)
        {
            this.packID = packID;
            this.levelID = levelID;
            this.stars = stars;
            this.totalStars = totalStars;
        }
    }
}
