// Stand-in for the analytics service: logs each event it is handed.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAgent
{
	public static void LogEvent (string eventName, Dictionary<string, string> parameters)
	{
		Debug.Log ("Analytics: " + eventName + " " + string.Join (", ", parameters.Select (p => p.Key + "=" + p.Value)));
	}
}
