/*
 * Fills the locked-pack window for the pack ID given at construction, using its title from
 * LevelPacksConfig and its price from LevelPackEconomyConfig.
 */
using JetBrains.Annotations;
using PrineRex.LevelPacks;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
	[UsedImplicitly]
	public class LevelPackLockedWindowConstructor : IWindowConstructor<LevelPackLockedWindow>
	{
		[Inject]
		private LevelPacksConfig levelPacksConfig;
		[Inject]
		private LevelPackEconomyConfig levelPackEconomyConfig;

		private readonly int packID;

		public LevelPackLockedWindowConstructor(int packID)
		{
			this.packID = packID;
		}

		public void Construct(LevelPackLockedWindow window)
		{
			// GetPack indexes the list directly, so a pack ID outside the list throws here instead
			// of giving null.
			window.SetData(packID, levelPacksConfig.GetPack(packID).title, levelPackEconomyConfig.GetData(packID).price);
		}
	}
}
