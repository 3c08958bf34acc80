using UnityEngine;

public class LevelCompleteGamePointsText : MonoBehaviour
{
	/// <summary>
	/// Each new target is reached in about 20 steps, one every 0.01 seconds.
	/// </summary>
	const int updateCount = 20;
	
	public TextMesh textMesh;
	GamePoints currentScore = null;
	GamePoints targetScore;
	float checkAtTime;
	GamePoints deltaScore;

	void Start()
	{
		checkAtTime = 	Time.time;
	}

	void Check()
	{
		// When the remaining gap is smaller than one step it snaps to the target, which stops it
		// overshooting; a gap under updateCount points gives a zero step and snaps at once.
		if(targetScore != currentScore)
		{
			float difference = Mathf.Abs(targetScore.Points-currentScore.Points);
			if(difference < deltaScore.Points || deltaScore.Points == 0)
			{
				currentScore = targetScore;
			}
			else
			{
				currentScore += deltaScore;
			}
			
			UpdateScore();
		}
		
		checkAtTime = Time.time + 0.01f;
	}
	
	void Update()
	{
		// Nothing animates until the first SetScore, because before that there is no value to
		// count from.
		if(currentScore == null)
			return;
		
		if(Time.time >= checkAtTime)
		{
			Check();
		}
	}
	
	void UpdateScore ()
	{
		string score = GamePointsFormatter.ToString(currentScore);
		textMesh.text = score + " Points";
	}
	
	void OnShowGamePoints(GamePoints gamePoints)
	{
		SetScore(gamePoints);
	}
	
	public void SetScore(GamePoints score)
	{
		targetScore = score;
		// The first value is shown at once and every later value counts up from the current one.
		if(currentScore == null)
		{
			currentScore = targetScore;
			UpdateScore();
		}
		else
		{
			// Example: going from 1000 to 3000 gives a step of 100 per tick.
			deltaScore = new GamePoints((targetScore.Points - currentScore.Points) / updateCount);
		}
	}
}
