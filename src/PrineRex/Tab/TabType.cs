/*
 * The four tabs, with Gameplay first and therefore the default value.
 */
namespace PrineRex.Tab
{
    public enum TabType
    {
        Gameplay,
        LevelPacks,
        Marketplace,
        Skins
    }
}
