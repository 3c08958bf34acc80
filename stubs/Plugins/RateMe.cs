// Stand-in for the store rating prompt plug-in (a store service that is not rebuilt): the request
// is logged with Debug.Log and no prompt opens.
using UnityEngine;

public static class RateMe
{
	public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton)
	{
		Debug.Log("Rating prompt: " + title + " - " + message);
	}
}
