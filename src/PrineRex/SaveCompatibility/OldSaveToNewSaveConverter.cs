/*
 * Moves a legacy economy save into the current skins, currency and level pack saves when this
 * behaviour awakes. CompatibilityJSONSave reads a JSON string from player prefs into a new object
 * and writes it back on Flush. Migration runs only while the old Economy.Save key exists. It
 * copies unlocked skins under new IDs, makes the old active skin active in category 0, converts
 * hints to currency and unlocks every pack whose first level is completed. The old key is deleted
 * even when migration throws, so migration is tried at most once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRex.LevelPacks;
using PrineRex.PlayerPrefs;
using PrineRex.Skins;
using UnityEngine;

namespace PrineRex.SaveCompatibility
{
	public abstract class CompatibilityJSONSave<T> where T : new()
	{
		protected readonly T save;

		private readonly StringPP saveString;

		protected CompatibilityJSONSave(string key)
		{
			saveString = new StringPP(key, string.Empty);

			save = new T();
			// Fields absent from the stored JSON keep the defaults set by new T().
			JsonUtility.FromJsonOverwrite(saveString.Value, save);
		}

		public void Flush()
		{
			saveString.Value = JsonUtility.ToJson(save);
		}
	}

	public class MigrateOldSave : MonoBehaviour
	{
		private void Awake()
		{
			Migrate();
		}

		private static void Migrate()
		{
			if (!UnityEngine.PlayerPrefs.HasKey("Economy.Save"))
				return;

			try
			{
				var oldEconomy = new OldEconomyModel();
				var newSkins = new NewSkinsModel();
				var oldLevelPacks = new OldLevelPacksModel();

				foreach (var skin in oldEconomy.Save.skinItems)
				{
					Debug.LogFormat("[SaveCompatibility] Unlocked skinID: '{0}' copying as '{1}'.", skin, GetNewSkinID(skin));
					newSkins.Save.UnlockSkin(GetNewSkinID(skin));
				}

				Debug.LogFormat("[SaveCompatibility] SkinID: '{0}' set as active.", GetNewSkinID(oldEconomy.Save.activeSkin));
				newSkins.Save.SetActiveSkin(0, GetNewSkinID(oldEconomy.Save.activeSkin));

				Debug.LogFormat("[SaveCompatibility] Granting: '{0}' currency for '{1}' hints.", oldEconomy.Save.hints * 150, oldEconomy.Save.hints);
				var currencyPP = new IntPP("Economy.Currency");
				// Example: 4 old hints become 600 currency. This assignment replaces any existing
				// currency value instead of adding to it.
				currencyPP.Value = oldEconomy.Save.hints * 150;

				for (var i = 0; i < oldLevelPacks.Save.NumPacks; i++)
				{
					var pack = oldLevelPacks.Save.GetPack(i);

					if (pack.GetLevel(0).IsCompleted)
					{
						Debug.LogFormat("[SaveCompatibility] Unlocking pack: '{0}'.", i);
						pack.isUnlocked = true;
					}
				}

				newSkins.Flush();
				oldLevelPacks.Flush();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}

			UnityEngine.PlayerPrefs.DeleteKey("Economy.Save");
		}

		private static string GetNewSkinID(string oldSkinID)
		{
			switch (oldSkinID)
			{
				case "com.rendatix.connect.skin1":
					return "skin6";
				case "com.rendatix.connect.skin2":
					return "skin8";
				case "com.rendatix.connect.skin3":
					return "skin7";
				default:
					// Other IDs keep only their last dot-separated segment, for example "default"
					// stays "default".
					return oldSkinID.Split('.').Last();
			}
		}
	}

	public class NewSkinsModel : CompatibilityJSONSave<SkinsSave>
	{
		public NewSkinsModel() : base("Skins.Save")
		{
		}

		public SkinsSave Save { get { return save; } }
	}

	public class OldEconomyModel : CompatibilityJSONSave<OldEconomySave>
	{
		public OldEconomyModel() : base("Economy.Save")
		{
		}

		public OldEconomySave Save { get { return save; } }
	}

	[Serializable]
	public class OldEconomySave
	{
		public int hints;
		public List<string> skinItems = new List<string>();
		public string activeSkin = "default";
	}

	public class OldLevelPacksModel : CompatibilityJSONSave<LevelPacksSave>
	{
		public OldLevelPacksModel() : base("LevelPacks.Save")
		{
		}

		public LevelPacksSave Save { get { return save; } }
	}

	public class OldLevelPacksSave
	{
	}
}
