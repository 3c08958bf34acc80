/*
 * Shapes a held input over time. Pressed restarts the clock, and each Update while pressed
 * advances it and samples the curve. Released resets Value to zero.
 */
using UnityEngine;

public class CurvedInput
{
	AnimationCurve curve;
	float duration;
	
	float time;
	float inputValue;
	
	bool isPressed;
	
	public CurvedInput(AnimationCurve inputCurve)
	{
		curve = inputCurve;
		// Duration is the time of the curve's last key, so the curve needs at least one key.
		duration = curve.keys[curve.length-1].time;
	}
	
	public void Pressed()
	{
		time = 0;
		isPressed = true;
	}
	
	public bool IsPressed
	{
		get {return isPressed;}
	}
	
	public void Released()
	{
		isPressed = false;
		inputValue = 0;
	}
	
	public void Update()
	{
		if (!isPressed) return;
		
		// Time stops advancing once it reaches duration, so a long hold keeps Value at about the
		// curve's final value.
		if (time < duration)
		{
			time += Time.deltaTime;
		}
		inputValue = curve.Evaluate(time);
	}
	public float Value
	{
		get {return inputValue;}
	}
}
