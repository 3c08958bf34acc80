/*
 * Wraps an angle stored in radians as an immutable value: every operation returns a new Angle and
 * leaves this one unchanged. Closest and Lerp let callers interpolate across the wrap-around point
 * by taking the short way round.
 */
using UnityEngine;
using System;

public class Angle
{
	float angle;
	
	public Angle (float _angle)
	{
		angle = _angle;
	}
	
	public float Radians
	{
		get
		{
			return angle;
		}
	}
	
	public float Degrees
	{
		get
		{
			return angle * 180.0f / Mathf.PI;
		}
	}
	
	public Angle Add(Angle other)
	{
		return new Angle(this.Radians + other.Radians);
	}
	
	public Angle Add(float radians)
	{
		return new Angle(this.Radians + radians);
	}
	
	/// <summary>
	/// Shifts the difference into the range -π to π by whole turns, giving the equivalent of other
	/// nearest this angle; e.g. this 0.1 and other 6.2 give diff 6.1, minus 2π ≈ -0.18, so the
	/// result is ≈ -0.08.
	/// </summary>
	public Angle Closest(Angle other)
	{
		float diff = other.Radians - this.Radians;
		while (diff > Mathf.PI)
		{
			diff -= Mathf.PI * 2.0f;
		}
		while(diff < -Mathf.PI)
		{
			diff += Mathf.PI * 2.0f;
		}
		return new Angle(this.Radians + diff);
	}
	
	/// <summary>
	/// Interpolates toward the nearest equivalent of other, so lerping from 350° to 10° passes
	/// through 0° and does not sweep back through 180°.
	/// </summary>
	public Angle Lerp(Angle other, float factor)
	{
		Angle closestToOther = Closest(other);
		return new Angle(Mathf.Lerp(Radians, closestToOther.Radians, factor));
	}
	
	/// <summary>
	/// Unlike Closest, no wrapping is done, so the raw difference can exceed a full turn.
	/// </summary>
	public Angle Diff(Angle other)
	{
		return new Angle(other.Radians - this.Radians);
	}
	
	public override string ToString ()
	{
		return String.Format("Angle:{0}", this.Degrees);
	}
	
	public static Angle operator+(Angle first, Angle other)
	{
		return new Angle(other.Radians + first.Radians);
	}
	
	public static Angle operator*(Angle first, float other)
	{
		return new Angle(other * first.Radians);
	}
}
