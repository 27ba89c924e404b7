/*
 * Shows the first maxStars child stars and marks the first stars of them active; with 3 children,
 * SetStars(1, 2) shows star 0 active and star 1 inactive, and hides star 2.
 */
using strange.extensions.mediation.impl;

namespace PrineRex.Gameplay.UI
{
	public class GameplayStarsView : View
	{
		private GameplayStar[] stars;
		
		protected override void Awake()
		{
			stars = GetComponentsInChildren<GameplayStar>();
			base.Awake();
		}
		
		public void SetStars(int stars, int maxStars)
		{
			for(int i = 0; i < this.stars.Length; i++)
			{
				this.stars[i].gameObject.SetActive(i < maxStars);
				this.stars[i].SetActive(i < stars);
			}
		}
	}
}
