/*
 * Switches scenes after a short delay. LoadLevel spawns a prefab that holds a LevelLoader and
 * gives it the level to load. That loader then checks every frame until 0.3 real seconds have
 * passed and loads the level's scene. FrontendLevelId is a LevelId whose scene is always Menu.
 */
using UnityEngine;

class FrontendLevelId : LevelId
{
	public FrontendLevelId() : base(-9999)
	{}
	public override string SceneName {
		get { return "Menu"; }
	}
}

public class LevelLoader : MonoBehaviour
{
	float loadAtTime = 0;
	LevelId levelToLoad = null;
	
	public static void LoadLevel(GameObject prefab, LevelId levelId)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(prefab, 
		                                                    new Vector3(0, 0, 0), 
		                                                    new Quaternion());
		LevelLoader loader = obj.GetComponentInChildren<LevelLoader>();
		loader.SetLevelToLoad(levelId);
	}
	
	public static void LoadFrontend(GameObject prefab)
	{
		LoadLevel(prefab, new FrontendLevelId());
	}
	
	public void SetLevelToLoad(LevelId levelId)
	{
		levelToLoad = levelId;
		// Real time keeps the delay running even when time scale is zero.
		loadAtTime = Time.realtimeSinceStartup + 0.3f;
	}
	
	// Use this for initialization
	void Start ()
	{		
	}

	void LoadLevel()
	{
		Application.LoadLevel(levelToLoad.SceneName);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// No level has been queued yet, so there is nothing to wait for.
		if (levelToLoad == null)
		{
			return;
		}
		if (Time.realtimeSinceStartup >= loadAtTime)
		{
			LoadLevel();			
		}
	}
}
