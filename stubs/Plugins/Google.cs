// Stand-in for the analytics plug-in (a service that is not rebuilt): each call is logged with
// Debug.Log and nothing is sent.
using UnityEngine;

#pragma warning disable CS8981 // the plug-in's own lower-case name

public static class Google
{
	public static class analytics
	{
		public static void logPageView(string page)
		{
			Debug.Log("Analytics page view: " + page);
		}

		public static void logEvent(string category, string action, string label, string name, int value)
		{
			Debug.Log(string.Format("Analytics event: {0} {1} {2} {3} {4}", category, action, label, name, value));
		}
	}
}
