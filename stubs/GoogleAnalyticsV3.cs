// Replacement for the GoogleAnalyticsV3 plug-in: prints each hit and keeps it in a list; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public List<string> hits = new List<string>();

	public void LogScreen(string title) { Hit("screen: " + title); }
	public void LogEvent(string category, string action, string label, long value) { Hit("event: " + category + " / " + action + " / " + label + " / " + value); }

	void Hit(string hit)
	{
		hits.Add(hit);
		print("GA " + hit);
	}
}
