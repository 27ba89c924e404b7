/*
 * For each skin category, picks the first locked skin the player can afford. This stops once a
 * single shared flag records that a skin badge has been seen.
 */
using JetBrains.Annotations;
using PrineRex.Economy;
using PrineRex.Skins;

namespace PrineRex.TabNotifications
{
    [UsedImplicitly]
    public class SkinNotificationModel
    {
        [Inject]
        private EconomyModel economyModel;

        [Inject]
        private SkinsModel skinsModel;

        [Inject]
        private SkinsConfig skinsConfig;

        private readonly PlayerPrefs.BoolPP skinNotified = new PlayerPrefs.BoolPP("TabNotifications.SkinNotified", false);

        public string GetSkinToNotify(int categoryIndex)
        {
            // Once set, the flag suppresses skin badges in every category.
            if (skinNotified) return string.Empty;

            var category = skinsConfig.SkinCategories[categoryIndex];
            foreach (var skin in category.SkinItems)
            {
                // For example, with 150 currency and two locked skins priced 200 and 120 in that
                // order, the 120 one is returned.
                if (!skinsModel.IsSkinUnlocked(skin.id) && economyModel.CurrencyAmount >= skin.price)
                {
                    return skin.id;
                }
            }
            return string.Empty;
        }

        public void SetSkinNotified()
        {
            skinNotified.Value = true;
        }
    }
}
