// Stand-in for the analytics service (Analytics.Flurry, its MonoSingleton and LANRIDORFlurry): no
// service is reached; each event logged, with its parameters, is kept in a list and written with
// Debug.Log. LANRIDORFlurry hands its events on to Flurry.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Analytics;

namespace Analytics
{
	public class MonoSingleton<T> where T : class, new()
	{
		internal static T instance;
		public static T Instance => instance ??= new T();
	}

	public class Flurry
	{
		public List<(string name, Dictionary<string, string> parameters)> events = new List<(string, Dictionary<string, string>)>();

		public void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			events.Add((eventName, parameters));
			Debug.Log("Flurry event: " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
		}
	}
}

public class LANRIDORFlurry
{
	public static LANRIDORFlurry Instance = new LANRIDORFlurry();
	public void pSetEventStr(string eventName) => MonoSingleton<Flurry>.Instance.LogEvent(eventName, new Dictionary<string, string>());
}
