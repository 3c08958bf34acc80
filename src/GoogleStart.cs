/*
 * Logs the analytics Start page view once, when this component starts.
 */
using UnityEngine;

public class GoogleStart : MonoBehaviour
{
	void Start()
	{
		GoogleAnalytics.Start();
	}
}
