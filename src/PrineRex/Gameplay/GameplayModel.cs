/*
 * Holds the current level and loads it. LoadLevel checks and stores the level, then a coroutine
 * swaps in the Gameplay scene while signals announce the load and show, then hide, the async
 * loader. Restart and next-level requests go through LoadLevel, and wins and star changes are
 * forwarded as signals.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Api;
using PrineRex.AsyncLoader;
using PrineRex.LevelPacks;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrineRex.Gameplay
{
	[UsedImplicitly]
	public class GameplayModel
	{
		[Inject]
		private LoadingGameplaySignal loadingGameplay;

		[Inject]
		private GameplayLoadedSignal gameplayLoaded;

		[Inject]
		private StarsChangedSignal starsChangedSignal;

		[Inject]
		private GameplayWonSignal gameplayWon;

		[Inject]
		private LevelPacksModel levelPacksModel;

		[Inject]
		private ShowAsyncLoaderSignal showAsyncLoader;

		[Inject]
		private HideAsyncLoaderSignal hideAsyncLoader;

		/// <summary>
		/// Kept on TApi, so it is shared with anything else that reads TApi.currentLevel.
		/// </summary>
		public Tuple<int, int> currentLevel
		{
			get { return TApi.currentLevel; }
			private set { TApi.currentLevel = value; }
		}

		public GameplayWinData winData { get; private set; }

		public GameplayModel()
		{
		}

		public bool LoadLevel(Tuple<int, int> level, bool force = false)
		{
			if(!ValidateLevel(level))
			{
				return false;
			}
			
			// With current (0,3), LoadLevel((0,3)) returns false, while RestartLevel forces the
			// reload.
			if(!force && level.first == currentLevel.first && level.second == currentLevel.second)
			{
				return false;
			}

			// Set before the coroutine starts, because all of its signals read currentLevel.
			currentLevel = level;
			CoroutineManager.StartCoroutine(LoadGameplayCor());
			return true;
		}

		public void RestartLevel()
		{
			LoadLevel(currentLevel, true);
		}

		public bool LoadNextLevel()
		{
			Tuple<int, int> nextLevel = levelPacksModel.NextLevel(currentLevel);
			if(nextLevel != null)
			{
				LoadLevel(nextLevel);
				return true;
			}

			return false;
		}

		public void GameplayWon(int stars, int totalStars)
		{
			winData = new GameplayWinData(currentLevel.first, currentLevel.second, stars, totalStars);
			gameplayWon.Dispatch(winData);
		}

		public void StarsChanged(int stars, int totalStars)
		{
			starsChangedSignal.Dispatch(stars, totalStars);
		}

		private IEnumerator LoadGameplayCor()
		{
			loadingGameplay.Dispatch(currentLevel);
			showAsyncLoader.Dispatch();
			yield return new WaitForSeconds(0.3f);
			// Loaded is signalled only after the scene load, since listeners such as
			// GameplayView.Refresh search the new scene.
			yield return SceneManager.LoadSceneAsync("Gameplay");
			yield return new WaitForEndOfFrame();
			gameplayLoaded.Dispatch(currentLevel);
			hideAsyncLoader.Dispatch();
		}

		private static bool ValidateLevel(Tuple<int, int> level)
		{
			// (0,0) passes and (-1,2) fails.
			if(level.first >= 0 && level.second >= 0)
			{
				return true;
			}
			
			return false;
		}
	}
}
