// Stand-in for FlurryAndroid (Prime31's Flurry Analytics plugin for Android): nothing is sent anywhere;
// each event is written to the log as "[flurry] <event> {key=value, ...}".
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FlurryAndroid
{
	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		StringBuilder line = new StringBuilder("[flurry] ");
		line.Append(eventName);
		if (parameters != null && parameters.Count > 0)
		{
			line.Append(" {");
			bool first = true;
			foreach (KeyValuePair<string, string> p in parameters)
			{
				if (!first)
					line.Append(", ");
				first = false;
				line.Append(p.Key).Append('=').Append(p.Value);
			}
			line.Append('}');
		}
		if (isTimed)
			line.Append(" (timed)");
		Debug.Log(line.ToString());
	}
}
