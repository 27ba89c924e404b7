/*
 * Shrinks the layout container while a banner is shown and restores full screen otherwise. It
 * listens to BannerConfiguredSignal from register until remove.
 */
using PrineRex.Ads;
using PrineRex.Strange;

namespace PrineRex.LayoutContainer
{
	public class LayoutContainerMediator : TapMediator<LayoutContainerView>
	{
		[Inject]
		private BannerConfiguredSignal bannerConfiguredSignal;

		public override void OnRegister()
		{
			bannerConfiguredSignal.AddListener(OnBannerConfigured);
		}

		private void OnBannerConfigured(bool shown)
		{
			view.SetScreenSize(!shown);
		}

		public override void OnRemove()
		{
			bannerConfiguredSignal.RemoveListener(OnBannerConfigured);
		}
	}
}
