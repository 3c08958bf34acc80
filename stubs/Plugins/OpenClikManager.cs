// Stand-in for the ad plug-in (a service that is not rebuilt): each call is logged with Debug.Log
// and no ad is fetched or shown.
using UnityEngine;

public class OpenClikManager
{
	public enum AdType { AdTypeMenu }

	public static readonly OpenClikManager instance = new OpenClikManager();

	public void Request(AdType type) { Debug.Log("Ads: request " + type); }
	public void Show(AdType type) { Debug.Log("Ads: show " + type); }
	public void Hide() { Debug.Log("Ads: hide"); }
}
