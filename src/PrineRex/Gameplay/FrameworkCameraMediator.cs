/*
 * Drives the framework camera's background from tab changes: black while the gameplay tab shows,
 * the original color for any other tab.
 */
using PrineRex.Strange;
using PrineRex.Tab;
using UnityEngine;

namespace PrineRex.Gameplay
{
	public class FrameworkCameraMediator : TapMediator<FrameworkCamera>
	{
		[Inject]
		private TabShowingSignal tabShowing;
		
		public override void OnRegister()
		{
			tabShowing.AddListener(OnTabShowing);
			// Snaps to the default color at registration, with no fade.
			view.AnimateToDefault(false);
		}
		
		public override void OnRemove()
		{
			tabShowing.RemoveListener(OnTabShowing);
		}

		private void OnTabShowing(TabType tabType)
		{
			if(tabType != TabType.Gameplay)
			{
				view.AnimateToDefault(true);
			}
			else
			{
				view.AnimateToColor(Color.black);
			}
		}
	}
}
