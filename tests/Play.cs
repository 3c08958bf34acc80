using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

// The engine stand-in's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from the splash on a fresh engine, as the start does, and fails if
/// any script logged an error or threw.
/// </summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		Engine.Reset();
		Engine.Output = null;
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Error"));
	}

	/// <summary>Saves a profile as the game would have, before it starts.</summary>
	protected static void Saved(Action<PlayerProfileData> change)
	{
		PlayerProfileData data = new PlayerProfileData();
		data.Levels[0].Unlocked = true;
		change(data);
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(PlayerProfileData)).Serialize(writer, data);
		PlayerPrefs.SetString("state", writer.ToString());
	}

	protected static PlayerProfileData Saved()
	{
		return (PlayerProfileData)new XmlSerializer(typeof(PlayerProfileData)).Deserialize(new StringReader(PlayerPrefs.GetString("state")));
	}

	/// <summary>Starts from the splash, or loads a scene straight away as a loader would.</summary>
	protected static void Start(string scene = null)
	{
		Host.Start();
		if (scene != null)
			Engine.LoadScene(scene);
	}

	protected static void Run(params string[] commands)
	{
		Host.Run(commands);
	}

	protected static GameObject Find(string name)
	{
		return Host.Find(name);
	}

	/// <summary>Whether the named part of the object is active.</summary>
	protected static bool Shown(GameObject o, string part)
	{
		return o.GetComponentsInChildren<Transform>(true).First(t => t.name == part).gameObject.activeInHierarchy;
	}

	protected static string Text(string name)
	{
		return Find(name).GetComponent<TextMesh>().text;
	}

	protected static T One<T>() where T : Component
	{
		return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).FirstOrDefault();
	}

	protected static bool Logged(string text)
	{
		return Engine.Log.Any(line => line.Contains(text));
	}

	protected static int Count(string text)
	{
		return Engine.Log.Count(line => line.Contains(text));
	}
}
