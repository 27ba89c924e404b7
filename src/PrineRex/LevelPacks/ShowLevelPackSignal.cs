using PrineRex.Strange;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Pack id to open in the pack panel.
    /// </summary>
    public class ShowLevelPackSignal : TapSignal<int> {
    }

}
