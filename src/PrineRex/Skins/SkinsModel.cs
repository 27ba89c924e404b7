/*
 * Skin ownership and active-skin choice, saved under Skins.Save. TryUnlockSkin checks the config
 * item, the currency and current ownership before paying, then saves and dispatches
 * SkinUnlockedSignal. SetActiveSkin acts only on unlocked skins, and it saves and dispatches
 * ActiveSkinChangedSignal only when the category's active skin actually changes. The ID "default"
 * always counts as unlocked.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Economy;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.Skins
{
	[UsedImplicitly]
	public class SkinsModel : JSONSave<SkinsSave>
	{
		[Inject]
		private ActiveSkinChangedSignal activeSkinChanged;
		[Inject]
		private SkinUnlockedSignal skinUnlocked;
		[Inject]
		private SkinsConfig skinsConfig;
		[Inject]
		private EconomyModel economyModel;

		public SkinsModel() : base("Skins.Save")
		{
		}

		public bool TryUnlockSkin(int categoryIndex, string itemID)
		{
			// The item is looked up across all categories, so categoryIndex is used only in the
			// dispatched signal.
			var skinItem = skinsConfig.GetSkinItem(itemID);
			if (skinItem == null)
			{
				Debug.LogErrorFormat("[Economy] Skin item: '{0}' not found in EconomyConfig.", itemID);
				return false;
			}

			//not enough currency
			if (economyModel.CurrencyAmount < skinItem.price)
			{
				Debug.LogFormat("[Economy] Not enough currency to buy: '{0}'. Has: {1}, required: {2}.", itemID, economyModel.CurrencyAmount, skinItem.price);
				return false;
			}

			//already unlocked
			if (IsSkinUnlocked(itemID))
			{
				Debug.LogFormat("[Economy] Skin '{0}' already unlocked.", itemID);
				return false;
			}

			// The save and signal happen only when both calls return true. Currency is taken
			// first, before the save marks the skin as unlocked.
			if (economyModel.TryUseCurrency(skinItem.price) && save.UnlockSkin(itemID))
			{
				Save();
				skinUnlocked.Dispatch(categoryIndex, itemID);
				return true;
			}

			return false;
		}

		public void SetActiveSkin(int categoryIndex, string itemID)
		{
			if (!IsSkinUnlocked(itemID))
				return;

			if (save.GetActiveSkin(categoryIndex) != itemID)
			{
				save.SetActiveSkin(categoryIndex, itemID);
				Save();

				activeSkinChanged.Dispatch(categoryIndex, itemID);
			}
		}

		public string GetActiveSkin(int categoryIndex)
		{
			return save.GetActiveSkin(categoryIndex);
		}

		public List<string> GetActiveSkins()
		{
			return save.GetActiveSkins(skinsConfig.SkinCategories.Count);
		}

		public bool IsSkinUnlocked(string itemID)
		{
			if (itemID == "default")
				return true;

			return save.IsSkinUnlocked(itemID);
		}
	}
}
