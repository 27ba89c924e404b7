using PrineRex.Strange;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Pack id that was just unlocked.
    /// </summary>
    public class LevelPackUnlockedSignal : TapSignal<int> {
    }

}
