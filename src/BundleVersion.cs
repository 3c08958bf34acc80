/*
 * Exposes a static bundle version string that UploadEvent copies into every event it builds.
 */
using UnityEngine;
using System.Xml.Serialization;

public class BundleVersion
{
	public BundleVersion ()
	{
	}
	
	public static string BundleVersionString
	{
		get
		{
			return string.Empty;
		}
	}
}
