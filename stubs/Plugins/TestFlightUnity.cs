// Stand-in for the beta-testing plug-in (a service that is not rebuilt): each call is logged with
// Debug.Log and nothing is sent.
using UnityEngine;

public static class TestFlightUnity
{
	public static void TakeOff(string teamToken) { Debug.Log("Beta testing: take off"); }
	public static void PassCheckpoint(string checkpoint) { Debug.Log("Beta testing: checkpoint " + checkpoint); }
}
