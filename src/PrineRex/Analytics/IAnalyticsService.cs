/*
 * Contract for one analytics backend, named by ServiceID, taking events and string user
 * properties.
 */
namespace PrineRex.Analytics
{
	public interface IAnalyticsService
	{
		void LogEvent(AnalyticsEvent e);
		void SetUserProperty(string name, string value);
		string ServiceID { get; }
	}
}
