/*
 * Animates one result star. After the given delay it scales the star up to 1.5 and back over 0.3 s
 * while fading it to the active colour, then restarts its particles. Reset returns the star to the
 * inactive colour and stops the particles.
 */
using System.Collections;
using DG.Tweening;
using PrineRex.Audio;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
	public class ResultStar : TapView
	{
		[Inject]
		private AudioPlayerModel audioPlayerModel;
		[Inject]
		private AudioClipsConfig audioClipsConfig;

		[SerializeField]
		private Image starImage;
		[SerializeField]
		private ParticleSystem particles;
		[SerializeField]
		private Color activeColor = Color.white;
		[SerializeField]
		private Color inactiveColor = Color.white;

		public void Animate(int index, float delay)
		{
			StartCoroutine(AnimateCor(index, delay));
		}

		private IEnumerator AnimateCor(int index, float delay)
		{
			Reset();

			yield return new WaitForSeconds(delay);

			var seq = DOTween.Sequence();
			seq.Append(starImage.transform.DOScale(1.5f, 0.15f).SetEase(Ease.InCubic));
			seq.Append(starImage.transform.DOScale(1, 0.15f));
			seq.Insert(0, starImage.DOColor(activeColor, 0.075f).SetEase(Ease.InQuart));

			// Waits the same 0.075 s as the colour tween, so the particles start once the star is
			// fully coloured. Stopping them first restarts a burst that is still playing.
			yield return new WaitForSeconds(0.075f);

			particles.Stop();
			particles.Play();
		}

		public void Reset()
		{
			starImage.color = inactiveColor;
			particles.Stop();
		}
	}
}
