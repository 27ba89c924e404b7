using UnityEngine;

namespace PrineRex.LevelPacks
{
    /// <summary>
    /// One level of a pack: a serialized layout or a baked seed.
    /// </summary>
    public class LevelConfig : ScriptableObject
    {
        public bool isTutorial;
        public int stars;
    }
}
