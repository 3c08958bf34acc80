/*
 * Singleton that stores a camera offset and copies it into three global shader floats whenever it
 * is set. Start and level restart set the offset back to initialCameraOffset.
 */
using UnityEngine;

public class SquishySettings : MonoBehaviour
{
	public static SquishySettings instance;

	public Vector3 initialCameraOffset = new Vector3(0.0f, 0.0f, 80);

	private Vector3 currentOffset = Vector3.zero;

	public Vector3 cameraOffset
	{
		get
		{
			return currentOffset;
		}

		// Shaders are updated only through this setter; writing currentOffset directly would leave
		// them with the old values.
		set
		{
			currentOffset = value;
			Shader.SetGlobalFloat("_XCameraOffset", value.x);
			Shader.SetGlobalFloat("_YCameraOffset", value.y);
			Shader.SetGlobalFloat("_ZCameraOffset", value.z);
		}
	}

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		cameraOffset = initialCameraOffset;
	}

	void OnLevelRestart()
	{
		cameraOffset = initialCameraOffset;
	}
}
