using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the engine's part: loads the first scene, runs frames of 1/30 s and turns commands into
/// touches, waits, system pauses and a look at the screen.
/// </summary>
public static class Host
{
	/// <summary>Registers the scenes and loads the first, the splash.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadScene(0);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			Command(command);
	}

	public static void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static Vector2 Point(string text)
	{
		string[] xy = text.Split(',');
		return new Vector2(Number(xy[0]), Number(xy[1]));
	}

	static void Command(string command)
	{
		string[] parts = command.Split(':');
		Vector2 point;
		switch (parts[0])
		{
		case "tap":
		case "hold":
			if (!Locate(parts[1], out point))
				return;
			Touch(new Touch(0, point, TouchPhase.Began));
			for (int i = parts.Length > 2 ? (int)Math.Round(Number(parts[2]) / Engine.FrameTime) : 0; i > 0; i--)
				Touch(new Touch(0, point, TouchPhase.Stationary));
			Touch(new Touch(0, point, TouchPhase.Ended));
			break;
		case "drag":
			Vector2 from = Point(parts[1]), to = Point(parts[2]);
			int steps = Math.Max(1, (int)Math.Round(Number(parts[3]) / Engine.FrameTime));
			Touch(new Touch(0, from, TouchPhase.Began));
			for (int i = 1; i <= steps; i++)
				Touch(new Touch(0, from + (to - from) * ((float)i / steps), TouchPhase.Moved));
			Touch(new Touch(0, to, TouchPhase.Ended));
			break;
		case "twotap":
			point = Point(parts[1]);
			Touch(new Touch(0, point, TouchPhase.Began), new Touch(1, point + new Vector2(40, 0), TouchPhase.Began));
			Touch(new Touch(0, point, TouchPhase.Ended), new Touch(1, point + new Vector2(40, 0), TouchPhase.Ended));
			break;
		case "wait":
			Wait(Number(parts[1]));
			break;
		case "pause":
		case "resume":
			foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
				o.SendMessage("OnApplicationPause", parts[0] == "pause", SendMessageOptions.DontRequireReceiver);
			break;
		case "show":
			foreach (string line in Screen())
				Engine.WriteLine(line);
			break;
		default:
			Engine.WriteLine("Unknown command: " + command);
			break;
		}
	}

	static void Touch(params Touch[] touches)
	{
		Engine.Touches.AddRange(touches);
		Engine.Frame();
	}

	/// <summary>NAME is an active object's name; NAME@TEXT the one of that name that holds a text
	/// mesh reading TEXT (level buttons all share one name).</summary>
	public static GameObject Find(string target)
	{
		string[] nameAndText = target.Split('@');
		foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (o.name != nameAndText[0] && o.name != nameAndText[0] + "(Clone)")
				continue;
			if (nameAndText.Length == 1)
				return o;
			foreach (TextMesh text in o.GetComponentsInChildren<TextMesh>(true))
				if (text.text == nameAndText[1])
					return o;
		}
		return null;
	}

	/// <summary>Where on the screen a camera shows the object: its collider's centre, in the
	/// camera's layers and clip range.</summary>
	static bool Locate(string target, out Vector2 point)
	{
		point = new Vector2();
		GameObject o = Find(target);
		if (o == null)
		{
			Engine.WriteLine("No active object " + target);
			return false;
		}
		BoxCollider box = o.GetComponent<BoxCollider>();
		Vector3 world = box != null ? o.transform.TransformPoint(box.center) : o.transform.position;
		foreach (Camera camera in (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
		{
			Vector3 screen = camera.WorldToScreenPoint(world);
			if (camera.enabled && (camera.cullingMask & (1 << o.layer)) != 0 && screen.z >= camera.nearClipPlane && screen.z <= camera.farClipPlane
				&& screen.x >= 0 && screen.x <= UnityEngine.Screen.width && screen.y >= 0 && screen.y <= UnityEngine.Screen.height)
			{
				point = screen;
				return true;
			}
		}
		Engine.WriteLine(target + " is not on the screen");
		return false;
	}

	/// <summary>The screen in words: each active renderer and text by its path, with its text or
	/// texture.</summary>
	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		foreach (GameObject o in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			Renderer renderer = o.GetComponent<Renderer>();
			TextMesh text = o.GetComponent<TextMesh>();
			GUIText guiText = o.GetComponent<GUIText>();
			string path = Engine.PathOf(o);
			if (text != null)
				lines.Add(path + ": " + text.text);
			else if (guiText != null)
				lines.Add(path + ": " + guiText.text);
			else if (renderer != null && renderer.enabled)
				lines.Add(path + (renderer.material.mainTexture != null ? " [" + renderer.material.mainTexture.name + "]" : ""));
		}
		return lines;
	}
}
