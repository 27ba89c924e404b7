/*
 * Gameplay signals. The three level signals carry a (pack, level) tuple of the same type
 * LevelPacksModel.CurrentLevel returns.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;

namespace PrineRex.Gameplay
{
    public class LoadGameplaySignal : TapSignal<Tuple<int, int>>
    {}
    
    public class LoadingGameplaySignal : TapSignal<Tuple<int, int>> { }

    public class GameplayLoadedSignal : TapSignal<Tuple<int, int>> { }

    public class StarsChangedSignal : TapSignal<int, int> { }
}
