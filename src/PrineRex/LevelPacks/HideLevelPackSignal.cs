using PrineRex.Strange;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Closes the pack panel.
    /// </summary>
    public class HideLevelPackSignal : TapSignal {
    }

}
