/*
 * The placement argument that IAdsModel and IAdsProviderService calls take to choose an ad.
 */
namespace PrineRex.Ads
{
	public enum AdPlacement
	{
		Level,
		LevelPack,
		LevelSpin,
		DoubleSpin,
		Currency,
		Focus,
		Banner,
		DoubleGift
	}
}
