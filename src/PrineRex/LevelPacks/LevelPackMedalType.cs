/*
 * Medal levels a level pack can hold, with None first and therefore the default.
 */
namespace PrineRex.LevelPacks {

    public enum LevelPackMedalType {
        None,
        Silver,
        Gold
    }

}
