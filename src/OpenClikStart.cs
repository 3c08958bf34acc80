/*
 * Requests and shows a menu ad while this object exists, and hides ads when it is destroyed.
 */
using UnityEngine;

public class OpenClikStart : MonoBehaviour 
{
	void Start()
	{
		OpenClikManager instance = OpenClikManager.instance;
		instance.Request(OpenClikManager.AdType.AdTypeMenu);
		instance.Show(OpenClikManager.AdType.AdTypeMenu);
	}
	
	void OnDestroy()
	{
		OpenClikManager instance = OpenClikManager.instance;
		instance.Hide();
	}
}
