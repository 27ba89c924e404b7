/*
 * Builds a named analytics event through a fluent chain. Each Parameter call adds one typed value
 * and returns the same instance, and DontLogTo lists the service IDs that should skip the event.
 * AnalyticsModel reads that list when it dispatches.
 */
using System.Collections.Generic;

namespace PrineRex.Analytics
{
	public class AnalyticsEvent
	{
		#region Fields

		public readonly string eventName;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>(10);
		public readonly List<string> excludedServices = new List<string>();

		#endregion

		#region Constructors

		public AnalyticsEvent(string eventName)
		{
			this.eventName = eventName;
		}

		#endregion

		#region Methods

		public AnalyticsEvent Parameter(string name, bool value)
		{
			// Dictionary.Add throws if the name is already present, so each parameter name may
			// appear only once per event, in every overload.
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, int value)
		{
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, float value)
		{
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent Parameter(string name, string value)
		{
			parameters.Add(name, value);
			return this;
		}

		public AnalyticsEvent DontLogTo(string serviceID)
		{
			excludedServices.Add(serviceID);
			return this;
		}

		public static AnalyticsEvent Create(string eventName)
		{
			return new AnalyticsEvent(eventName);
		}

		#endregion
	}
}
