/*
 * Badge type for the daily spin notification, bound to its own mediator.
 */
namespace PrineRex.TabNotifications
{
    public class DailySpinNotification : UINotification
    {
    }
}
