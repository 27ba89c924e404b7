/*
 * Copies the list of active skin IDs, one per configured category, from SkinsModel into
 * TApi.currentSkin.
 */
using PrineRex.Api;
using PrineRex.Strange;

namespace PrineRex.Skins
{
	public class SetTApiCurrentSkinCommand : TapCommand
	{
		[Inject]
		private SkinsModel skinsModel;

		public override void Execute()
		{
			TApi.currentSkin = skinsModel.GetActiveSkins();
		}
	}
}
