/*
 * Shows a count out of a maximum and steps it one unit toward the target every 0.07 s. A
 * currentScore of -1 means nothing is set yet: Update stays idle and the first SetScore snaps,
 * while a later one from 0 to 7 takes seven steps, about half a second.
 */
using UnityEngine;

public class ScoreText : MonoBehaviour
{

public TextMesh textMesh;
int currentScore = -1;
int targetScore;
int maxScore;

float checkAtTime;

	void Start ()
	{
		checkAtTime = 	Time.time;
	}

	void Check()
	{
		if(targetScore != currentScore)
		{
			int delta = (int)Mathf.Sign(targetScore-currentScore);
			currentScore+=delta;
			UpdateScore();
		}
		
		checkAtTime = Time.time + 0.07f;
	}
	
	void Update()
	{
		if(currentScore == -1)
			return;
		
		if(Time.time >= checkAtTime)
		{
			Check();
		}
	}
	
	void UpdateScore ()
	{
		string score = GoldText.ToString(currentScore, maxScore);
		textMesh.text = score;
	}
	
	public void SetScore(int score, int totalScore)
	{
		targetScore = score;
		maxScore = totalScore;
		if(currentScore == -1)
		{
			currentScore = targetScore;
			UpdateScore();
		}
	}
}
