/*
 * Sends events to Unity Analytics and keeps user properties locally in a list keyed by name. Every
 * logged event gets all stored properties added as parameters, and the list is saved after each
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Structures;
using UnityEngine;
using UnityEngine.Analytics;

namespace PrineRex.Analytics
{
	public class UnityAnalyticsService : JSONSave<UnityUserProperties>, IAnalyticsService
	{
		#region Constructor

		public UnityAnalyticsService() : base("UnityAnalytics.Save")
		{ }

		#endregion

		#region Methods

		public void LogEvent(AnalyticsEvent e)
		{
			// This mutates the shared event; with the services added in AnalyticsModule, Firebase
			// has already logged it. A property named like an existing parameter makes Add throw.
			save.AddAllToEvent(e);
			UnityEngine.Analytics.Analytics.CustomEvent(e.eventName, e.parameters);
		}

		public void SetUserProperty(string name, string value)
		{
			save.SetUserProperty(name, value);
			Save();
		}

		#endregion

		#region Properties

		public string ServiceID
		{
			get { return "unity"; }
		}

		#endregion
	}

	[Serializable]
	public class UnityUserProperties
	{
		[SerializeField]
		List<UnityUserProperty> properties = new List<UnityUserProperty>();

		public void SetUserProperty(string name, string value)
		{
			// Names stay unique: an existing name has its value replaced, so setting ABGroup twice
			// keeps a single entry.
			var property = properties.FirstOrDefault(p => p.name == name);

			if (property == null)
			{
				properties.Add(new UnityUserProperty(name, value));
			}
			else
			{
				property.value = value;
			}
		}

		public void AddAllToEvent(AnalyticsEvent e)
		{
			foreach (var property in properties)
			{
				e.Parameter(property.name, property.value);
			}
		}
	}

	[Serializable]
	public class UnityUserProperty
	{
		public string name;
		public string value;

		public UnityUserProperty(string name, string value)
		{
			this.name = name;
			this.value = value;
		}
	}
}
