/*
 * Keeps the player's save data in memory and stores it as one XML string under a single
 * PlayerPrefs key. Awake loads that string if it exists and otherwise keeps the defaults; in both
 * cases level 0 ends up unlocked. Save stamps the profile version before serializing. Pausing or
 * resuming the app logs an analytics event built from the current data.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class PlayerProfile : MonoBehaviour 
{
	private static int TUNNEL_VERSION = 1;
	
	PlayerProfileData data = new PlayerProfileData();
	
	public PlayerProfileData Data {
		get {
			return data;
		}
	}
	
	const string PlayerPrefsSettingsName = "state";
	
	void Awake()
	{
		if (SettingsExists())
		{
			Load ();
		}
		else
		{
			SetDefaultValues ();
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		UploadObject o = new UploadObject();
		if (pause)
		{
			o.ApplicationQuit(data);
		}
		else
		{
			o.ApplicationResume(data);
		}
	}
	
	bool SettingsExists()
	{
		return PlayerPrefs.HasKey(PlayerPrefsSettingsName);
	}
	
	public void Save()
	{
		data.LastVersionPlayed = TUNNEL_VERSION;
		// Serializes into memory and closes the writer before reading its text; PlayerPrefs is
		// written only here, so changes to data persist only after Save is called.
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerProfileData));
		StringWriter textWriter = new StringWriter();
		xmlSerializer.Serialize(textWriter, data);
		textWriter.Close();
		string s = textWriter.ToString();
		PlayerPrefs.SetString(PlayerPrefsSettingsName, s);
		LogSettings();
	}
	
	void Load()
	{
		string s = PlayerPrefs.GetString(PlayerPrefsSettingsName);
		XmlSerializer xmlSerializer = new XmlSerializer(typeof(PlayerProfileData));
		StringReader textReader = new StringReader(s);
		XmlReaderSettings readerSettings = new XmlReaderSettings();
		// With no resolver, the reader does not fetch external entities or DTDs referenced by the
		// stored XML.
		readerSettings.XmlResolver = null;
		XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);
		data = (PlayerProfileData)xmlSerializer.Deserialize(xmlReader);
		// Set after loading so that any stored save, including an older one, keeps the first level
		// playable.
		data.Levels[0].Unlocked = true;
		LogSettings();
	}
	
	void LogSettings()
	{
	}
	
	void SetDefaultValues()
	{
		data.Levels[0].Unlocked = true;
		LogSettings();
	}
}
