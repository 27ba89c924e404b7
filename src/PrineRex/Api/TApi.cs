/*
 * Static access point that gives gameplay code audio, star and win reporting, haptics,
 * localization and the safe area. Init pulls the needed models from the injection binder. The
 * sound and localization calls use those models directly and need Init first, while star and win
 * reports are dropped until the gameplay model exists.
 */
using System.Collections.Generic;
using PrineRex.Audio;
using PrineRex.Gameplay;
using PrineRex.Haptic;
using PrineRex.Localization;
using PrineRex.Utils.Structures;
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace PrineRex.Api
{
	public static class TApi
	{
		#region Fields

		static GameplayModel gameplayModel;
		static AudioPlayerModel audioPlayerModel;
		static AudioManager audioManager;
		static LocalizationModel localizationModel;
		/// <summary>
		/// Rect.zero means unset; SafeArea then reports the full screen.
		/// </summary>
		static Rect safeArea = Rect.zero;
		/// <summary>
		/// Overwritten by each GameplayWon call, including the parameterless one, which sets it
		/// back to 0.75.
		/// </summary>
		public static float resultDelay = 0.75f;
		public static UnityAction HintsActivated;
		public static UnityAction HintsDeactivated;
		public static Tuple<int, int> currentLevel = new Tuple<int, int>(-1, -1);
		public static List<string> currentSkin = new List<string>{"default"};

		#endregion

		#region Methods

		public static void Init(IInjectionBinder injectionBinder)
		{
			gameplayModel = injectionBinder.GetInstance<GameplayModel>();
			audioPlayerModel = injectionBinder.GetInstance<AudioPlayerModel>();
			audioManager = injectionBinder.GetInstance<AudioManager>();
			localizationModel = injectionBinder.GetInstance<LocalizationModel>();
		}

		public static AudioSource PlaySfx(AudioClip clip, float volume = 1f, float delay = 0f)
		{
			return audioPlayerModel.PlaySfx(clip, volume, delay);
		}

		public static AudioSource PlaySfx(AudioClipData clipData, float delay = 0f)
		{
			return audioPlayerModel.PlaySfx(clipData, delay);
		}

		public static AudioMixerGroup SFXGroup
		{
			get { return audioManager.SfxGroup; }
		}

		public static void StarsChanged(int stars, int totalStars)
		{
			if (gameplayModel != null)
				gameplayModel.StarsChanged(stars, totalStars);
		}

		public static void StarsChanged()
		{
			// Reports zero stars out of zero total.
			StarsChanged(0,0);
		}

		public static void GameplayWon(int stars, int totalStars, float resultDelay = 0.75f)
		{
			// Stored even when gameplayModel is null, so the delay is kept before Init.
			TApi.resultDelay = resultDelay;
			if (gameplayModel != null)
				gameplayModel.GameplayWon(stars, totalStars);
		}

		public static void GameplayWon()
		{
			GameplayWon(0,0, 0.75f);
		}

		public static void TriggerHapticFeedback()
		{
			HapticFeedback.Trigger();
		}

		public static string GetLocalization(string key)
		{
			return localizationModel.GetString(key);
		}

		#endregion

		#region Properties

		public static Rect SafeArea
		{
			get
			{
				// A rect that is exactly zero, such as before GameplaySafeArea first runs, falls
				// back to (0, 0, Screen.width, Screen.height).
				if (safeArea == Rect.zero)
				{
					return new Rect(0, 0, Screen.width, Screen.height);
				}
				return safeArea;
			}

			set { safeArea = value; }
		}

		#endregion

	}
}
