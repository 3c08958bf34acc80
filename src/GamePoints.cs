/*
 * Holds a score as a long and supports adding scores and scaling them by whole or fractional
 * multipliers, each returning a new instance.
 */
using System;
public class GamePoints
{
	private long points;
	
	public GamePoints(long gamePoints)
	{
		points = gamePoints;
	}
	
	public GamePoints(float gamePoints)
	{
		points = (long)gamePoints;
	}
	
	public long Points {
		get {
			return points;
		}
	}
	
	public override string ToString ()
	{
		return String.Format("GamePoints:{0}", points);
	}
	
	//static public addition, convenient.
	public static GamePoints operator+(GamePoints first, GamePoints other)
	{
		return new GamePoints(first.Points + other.Points);
	}
	
	public static GamePoints operator*(GamePoints first, long multiplier)
	{
		return new GamePoints(first.Points * multiplier);
	}
	
	/// <summary>
	/// Multiplies in float and truncates toward zero, so 10 points × 1.25 gives 12.
	/// </summary>
	public static GamePoints operator*(GamePoints first, float multiplier)
	{
		return new GamePoints((long)(first.Points * multiplier));
	}
}
