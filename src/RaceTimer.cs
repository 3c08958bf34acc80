using UnityEngine;

// MonoBehaviour that manages the timer of the Player.
public class RaceTimer : MonoBehaviour {
	
	private float raceTime = 0.0f;
	private bool paused = false;
	
	void Start () {
		Reset();
	}
	
	// Only whole elapsed seconds count, so 59.9 seconds still reads as 00:59.
	public int SecondsSinceStart {
		get { return (int)raceTime; }		
	}
	
	/// <summary>
	/// Time stops advancing while paused, which OnPause and OnResume toggle when sent as messages.
	/// </summary>
	void Update() {
		if (paused)
			return;
		raceTime += Time.deltaTime;
	}
	
	void OnPause() {
		paused = true;
	}
	
	void OnResume() {
		paused = false;
	}
	
	public void Reset() {
		raceTime = 0.0f;
	}
	
	private static string NumberToString(int value) {
		string s = value.ToString();
		if (s.Length < 2)	// If only 1 character add a '0'
			s = "0" + s;
		return s;
	}
	
	public string RaceTimerText {
		get {
		// Returns the time as minutes:seconds, using double-digit seconds
		int time = SecondsSinceStart;
		// Minutes are not capped or wrapped, so 125 minutes shows as 125:00; only values below 10
		// get a leading zero.
		int minutes = time/60;
		int seconds = time%60;

		return NumberToString(minutes) +":"+ NumberToString(seconds);
		}
		
	}
}
