/*
 * Result screen filled in by Initialize. It sets up the spin button, reward, level name and star
 * animation, and shows the well-done label only when every star was earned. It also schedules a
 * currency sound when there is a reward. The continue and restart buttons start hidden in Awake,
 * and after a delay exactly one of them appears: continue for full stars, restart otherwise. The
 * win sound plays on PostConstruct.
 */
using System.Collections;
using PrineRex.Audio;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
	public class ResultWindow : Window
	{
		[SerializeField]
		private ResultStars resultStars;
		[SerializeField]
		private Text levelName;
		[SerializeField]
		private LevelSpinButton spinButton;
		[SerializeField]
		private GameObject continueVariant;
		[SerializeField]
		private GameObject restartVariant;
		[SerializeField]
		private GameObject wellDoneGO;
		[SerializeField]
		private GameObject doBetterGO;
		[SerializeField]
		private ResultCurrency resultCurrency;
		[SerializeField]
		private float continueButtonDelay = 3f;

		[Inject]
		private AudioClipsConfig audioClipsConfig;
		[Inject]
		private AudioPlayerModel audioPlayerModel;

		private int stars;
		private int totalStars;

		protected override void Awake()
		{
			continueVariant.SetActive(false);
			restartVariant.SetActive(false);
		}

		public void Initialize(string levelName, int stars, int totalStars, int reward, bool isSpinAvailable, bool isSpinFree)
		{
			spinButton.SetData(isSpinFree);
			spinButton.gameObject.SetActive(isSpinAvailable);

			resultCurrency.SetCurrency(reward);

			// Uses the configured delay only when the spin button is shown, otherwise 0.5 s. The
			// coroutine reads stars and totalStars only after its wait, so assigning them below
			// still takes effect.
			StartCoroutine(ShowButtons(isSpinAvailable ? continueButtonDelay : 0.5f));

			this.stars = stars;
			this.totalStars = totalStars;

			this.levelName.text = levelName;
			resultStars.SetAnimation(stars, totalStars);

			// Invoke finds the method by name string, so renaming PlayCurrencySound would silently
			// stop this sound.
			if (reward > 0)
				Invoke("PlayCurrencySound", 0.8f);

			wellDoneGO.SetActive(stars >= totalStars);
			doBetterGO.SetActive(stars < totalStars);
		}

		[PostConstruct]
		public void PlayWinSound()
		{
			audioPlayerModel.PlaySfx(audioClipsConfig.winScreen);
		}

		private void PlayCurrencySound()
		{
			audioPlayerModel.PlaySfx(audioClipsConfig.currencyGainSmall);
		}

		protected override IWindowAnimation GetAnimation()
		{
			return new EmptyWindowAnimation();
		}

		private IEnumerator ShowButtons(float delay)
		{
			yield return new WaitForSeconds(delay);
			continueVariant.SetActive(stars >= totalStars);
			restartVariant.SetActive(stars < totalStars);
		}
	}
}
