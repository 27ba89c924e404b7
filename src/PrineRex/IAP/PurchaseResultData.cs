/*
 * Result of one purchase attempt, passed from the store service to listeners. isRestore is the
 * only mutable field, and IAPModel sets it after construction.
 */
namespace PrineRex.IAP
{
	public class PurchaseResultData
	{
		public readonly string productID;
		public readonly PurchaseStatus status;
		public readonly decimal price;
		public readonly string currency;
		public bool isRestore;

		public PurchaseResultData(string productID, PurchaseStatus status, decimal price = 0, string currency = "")
		{
			this.productID = productID;
			this.status = status;
			this.price = price;
			this.currency = currency;
		}
	}
}
