using PrineRex.Utils.Structures;

namespace PrineRex.LevelPacks {

    public static class LevelUtils {

        public static string GetLevelName(Tuple<int, int> level) {
            return GetLevelName(level.first, level.second);
        }

        /// <summary>
        /// Numbers count from 1, e.g. pack 0, level 4 gives "1-5".
        /// </summary>
        public static string GetLevelName(int packID, int levelID) {
            return (packID + 1) + "-" + (levelID + 1);
        }

    }

}
