using PrineRex.Strange;

namespace PrineRex.LevelPacks {

    /// <summary>
    /// Freezes (true) or resumes (false) the pack info visuals.
    /// </summary>
    public class SetLevelPackInfoRefreshPauseSignal : TapSignal<bool> {
    }

}
