using UnityEngine;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;

namespace PrineRex.LevelBaker
{
	public class LevelBaker : MonoBehaviour
	{
		public string directory = string.Empty;

		public LevelPacksConfig levelPacksConfig;
		public int generatorParametersID;

		public int levelPackID;
		public int fillUpTo;
		public bool enlargePackSize;

		private int levelID;
		private int targetMaxID;
		private LevelPackData levelPackData;
		private int levelCountInPreviousPacks;

		/// <summary>
		/// Global level index: levels in all earlier packs plus the index in this pack. With
		/// earlier packs of 20 and 30 levels and index 4, this gives 54.
		/// </summary>
		private int realLevelID
		{
			get
			{
				levelCountInPreviousPacks = 0;
				for (int i = 0; i < levelPackID; i++)
				{
					levelCountInPreviousPacks += levelPacksConfig.GetPack(i).NumLevels;
				}

				return levelCountInPreviousPacks + levelID;
			}
		}

		/// <summary>
		/// Subscribed in Start and removed in OnDestroy.
		/// </summary>
		void Start()
		{
			AbstractLevelGeneratorWrapper.SeedFound += OnSeedFound;
		}

		/// <summary>
		/// Without enlargePackSize, fillUpTo is capped at the pack's last index, e.g. fillUpTo 99
		/// on a 40 level pack stops at 39.
		/// </summary>
		public void Bake()
		{
			levelPackData = levelPacksConfig.GetPack(levelPackID);

			if (fillUpTo < levelPackData.NumLevels || enlargePackSize)
			{
				targetMaxID = fillUpTo;
			}
			else
			{
				targetMaxID = levelPackData.NumLevels - 1;
			}

			levelID = 0;
			BakeIncrementally();
		}

		/// <summary>
		/// Requests a seed for the first missing level, then returns and waits for the generator;
		/// levels already present are skipped.
		/// </summary>
		private void BakeIncrementally()
		{
			while (levelID <= targetMaxID)
			{
				if (levelPackData.GetLevel(levelID) == null)
				{
					AbstractLevelGeneratorWrapper.GenerateSeed(realLevelID, generatorParametersID);
					return;
				}

				levelID++;
			}

			Debug.Log("[LevelBaker] Bake complete.");
		}

		/// <summary>
		/// Keeps the found seed as the level being baked, written as an asset named after its
		/// global level index under directory, then asks for the next missing one.
		/// </summary>
		private void OnSeedFound(int parametersID, int seed, int starCount)
		{
			BakedLevelConfig level = ScriptableObject.CreateInstance<BakedLevelConfig>();
			level.seed = seed;
			level.parametersID = parametersID;
			level.stars = starCount;
			levelPackData.SetLevel(levelID, level);
#if UNITY_EDITOR
			UnityEditor.AssetDatabase.CreateAsset(level, System.IO.Path.Combine(directory, realLevelID + ".asset"));
#endif

			levelID++;
			BakeIncrementally();
		}

		private void OnDestroy()
		{
			AbstractLevelGeneratorWrapper.SeedFound -= OnSeedFound;
		}
	}
}
