/*
 * Turns each event's Param objects into key/value pairs and passes them, with the event name, to
 * AnalyticsService.LogEvent. The shorter SendEvent overloads only build a zero- or one-element
 * Param array and forward it to the array form.
 */
using System.Collections.Generic;

namespace Core.Analytics
{
	/// <summary>
	/// Hands the game's events, with their parameters, to the analytics service.
	/// </summary>
	public static class Dispatcher
	{
		/// <summary>
		/// Each constructor stores its string, int or long in the same object field, so every
		/// parameter reaches the service boxed as object.
		/// </summary>
		public class Param
		{
			public readonly string key;
			public readonly object value;

			public Param(string key, string value)
			{
				this.key = key;
				this.value = value;
			}

			public Param(string key, int value)
			{
				this.key = key;
				this.value = value;
			}

			public Param(string key, long value)
			{
				this.key = key;
				this.value = value;
			}
		}

		public static void SendEvent(string eventName)
		{
			SendEvent(eventName, new Param[0]);
		}

		public static void SendEvent(string eventName, string key, string value)
		{
			SendEvent(eventName, new[] { new Param(key, value) });
		}

		public static void SendEvent(string eventName, Param[] parameters)
		{
			List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
			foreach (Param param in parameters)
			{
				values.Add(new KeyValuePair<string, object>(param.key, param.value));
			}
			AnalyticsService.LogEvent(eventName, values);
		}
	}
}
