/*
 * Fan-out analytics service: every event goes to a debug log and then to each registered service
 * whose ServiceID is not in the event's excluded list. User properties go to all services. It also
 * sets the ABGroup user property whenever the remote config changes.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.Config;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Analytics
{
	[UsedImplicitly]
	public class AnalyticsModel : IAnalyticsService
	{
		#region Fields

		[Inject]
		private IRemoteConfigService remoteConfigService;

		private readonly List<IAnalyticsService> services = new List<IAnalyticsService>();

		#endregion

		#region Methods

		[PostConstruct]
		public void Init()
		{
			// PostConstruct runs after injection, so remoteConfigService is already set when this
			// subscribes.
			remoteConfigService.OnChanged += OnRemoteConfigChanged;
		}

		void OnRemoteConfigChanged()
		{
			// Uses the ABGroup value only when it came from the remote source; any other source
			// yields "Default".
			if (Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("ABGroup").Source ==
				Firebase.RemoteConfig.ValueSource.RemoteValue)
				SetUserProperty("ABGroup", Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue("ABGroup").StringValue);
			else
				SetUserProperty("ABGroup", "Default");
		}

		public void AddService(IAnalyticsService service)
		{
			services.Add(service);
		}

		public void LogEvent(AnalyticsEvent e)
		{
			DebugLog(e);

			// Services are called in the order they were added; until AddService runs, events
			// reach only the debug log.
			foreach (var service in services)
			{
				if (!e.excludedServices.Contains(service.ServiceID))
					service.LogEvent(e);
			}
		}

		private static void DebugLog(AnalyticsEvent e)
		{
			var parameters = string.Empty;
			foreach (var parameter in e.parameters)
			{
				parameters += parameter.Key + "=" + parameter.Value + "\n";
			}

			UnityEngine.Debug.LogFormat("[Analytics] Logging analytics event: {0}\n{1}", e.eventName, parameters);
		}

		public void SetUserProperty(string name, string value)
		{
			foreach (var service in services)
			{
				service.SetUserProperty(name, value);
			}
		}

		#endregion

		#region Properties

		public string ServiceID
		{
			get;
			private set;
		}

		#endregion
	}
}
