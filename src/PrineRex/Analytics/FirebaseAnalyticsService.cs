/*
 * Forwards events and user properties to Firebase Analytics, converting each event's parameter
 * dictionary into Firebase Parameter objects.
 */
using Firebase.Analytics;
using UnityEngine;

namespace PrineRex.Analytics
{
	public class FirebaseAnalyticsService : IAnalyticsService
	{
		#region Methods

		public void LogEvent(AnalyticsEvent e)
		{
			// GetFirebaseParameters below converts the parameters; the event name passes through
			// unchanged.
			FirebaseAnalytics.LogEvent(e.eventName, e.GetFirebaseParameters());
		}

		public void SetUserProperty(string name, string value)
		{
			FirebaseAnalytics.SetUserProperty(name, value);
		}

		#endregion

		#region Properties

		public string ServiceID
		{
			// Matches the ID passed to DontLogTo, which keeps an event away from Firebase.
			get { return "firebase"; }
		}

		#endregion
	}

	public static class FirebaseAnalyticsExtensions
	{
		public static Parameter[] GetFirebaseParameters(this AnalyticsEvent e)
		{
			// The array is sized to the parameter count and filled in dictionary order, with i
			// advancing once per pair.
			var parameters = new Parameter[e.parameters.Count];
			var i = 0;
			foreach (var pair in e.parameters)
			{
				if (pair.Value is bool) // bool is not supported, so we need to send a string
					parameters[i] = new Parameter(pair.Key, pair.Value.ToString());
				else if (pair.Value is string)
					parameters[i] = new Parameter(pair.Key, (string)pair.Value);
				else if (pair.Value is int)
					parameters[i] = new Parameter(pair.Key, (int)pair.Value);
				else if (pair.Value is float)
					parameters[i] = new Parameter(pair.Key, (float)pair.Value);
				else
					UnityEngine.Debug.LogErrorFormat("[FirebaseAnalytics] Incorrect type: {0}.", pair.Value.GetType());

				i++;
			}

			return parameters;
		}
	}
}
