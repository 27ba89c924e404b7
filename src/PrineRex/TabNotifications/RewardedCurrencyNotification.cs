/*
 * Badge type for the rewarded currency notification, bound to its own mediator.
 */
namespace PrineRex.TabNotifications
{
    public class RewardedCurrencyNotification : UINotification
    {
    }
}
