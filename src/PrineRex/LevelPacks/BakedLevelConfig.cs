namespace PrineRex.LevelPacks {

    /// <summary>
    /// A level regenerated from its generator seed and the ID of its generator parameters.
    /// </summary>
    public class BakedLevelConfig : LevelConfig {

        public int seed;

        public int parametersID;

    }

}
