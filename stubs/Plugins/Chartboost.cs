// Stand-in for the second ad plug-in (a service that is not rebuilt): the call is logged with
// Debug.Log and nothing connects.
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init() { Debug.Log("Ads: init"); }
	}
}
