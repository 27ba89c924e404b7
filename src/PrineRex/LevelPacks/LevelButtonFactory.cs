/*
 * Builds the level buttons for one pack. GetButtons asks the config how many levels the pack has,
 * then fills an array index by index through GetInstance. Each instance comes from the base
 * factory and is loaded with its pack, level index and that level's star count from the config.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPacks {
    public class LevelButtonFactory : TapFactory<LevelButton> {

        [Inject]
        private LevelPacksConfig levelPacksConfig;

        public LevelButton[] GetButtons(int packID) {
            int numLevels = levelPacksConfig.GetPack(packID).NumLevels;

            LevelButton[] buttons = new LevelButton[numLevels];
            for (int i = 0; i < numLevels; i++) {
                buttons[i] = GetInstance(packID, i);
            }

            return buttons;
        }

        public LevelButton GetInstance(int packID, int levelID) {
            LevelButton instance = GetInstance();

            int numStars = levelPacksConfig.GetLevel(packID, levelID).stars;
            instance.SetData(packID, levelID, numStars);

            return instance;
        }
        
    }

}
