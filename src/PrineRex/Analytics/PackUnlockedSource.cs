/*
 * How a level pack was unlocked, for analytics: by ad or by currency.
 */
namespace PrineRex.Analytics
{
	public enum PackUnlockedSource
	{
		Ad,
		Currency
	}
}
