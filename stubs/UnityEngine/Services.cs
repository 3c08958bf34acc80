// Stand-in for the game engine's static services: time, input, screen, application and scene
// loading, logging, saved prefs, resources, shader and render settings, device info, physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float frame)
		{
			realtimeSinceStartup += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			deltaTime = time = realtimeSinceStartup = timeSinceLevelLoad = 0;
			timeScale = 1;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	public enum KeyCode { A, P }

	/// <summary>A device: touches only, no mouse or keyboard.</summary>
	public static class Input
	{
		public static Touch[] touches { get { return Engine.Touches.ToArray(); } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }

		/// <summary>A touch that begins counts as the left mouse button going down, as on a
		/// device.</summary>
		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Engine.Touches.Exists(t => t.phase == TouchPhase.Began);
		}

		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public enum RuntimePlatform { IPhonePlayer }

	public class AsyncOperation
	{
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
		public static int loadedLevel { get { return Engine.LoadedIndex; } }
		public static string loadedLevelName { get { return Engine.LoadedScene; } }

		/// <summary>The scene loads when the current frame ends.</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			Engine.RequestLoad(index);
			return new AsyncOperation();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	/// <summary>Kept for the run only.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		public static bool HasKey(string key) { return strings.ContainsKey(key); }
		public static string GetString(string key, string defaultValue = "") { string s; return strings.TryGetValue(key, out s) ? s : defaultValue; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static void DeleteAll() { strings.Clear(); }
	}

	/// <summary>There is no art here: every resource is a blank texture named by its path.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return new Texture { name = path }; }
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Nothing is drawn, so the shaders' global values go nowhere.</summary>
	public static class Shader
	{
		public static void SetGlobalFloat(string name, float value) { }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
		public static string deviceName { get { return "Stand-in"; } }
		public static string deviceModel { get { return "Stand-in model"; } }
	}
}
