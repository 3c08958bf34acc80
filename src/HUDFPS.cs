using UnityEngine;
// Attach this script as a Component of a GUIText Object to make a simple FPS Counter.
// It calculates frames/second over each updateInterval,
// so the display does not keep changing wildly.

public class HUDFPS : MonoBehaviour
{
    /// <summary>
    /// Seconds between display updates.
    /// </summary>
    public float updateInterval = 0.5F;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval

    private void Start()
    {
        // Turns itself off when no GUIText is attached.
        if (!guiText)
        {
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    private void Update()
    {
        timeleft -= Time.deltaTime;
        // Scales by timeScale so paused or slowed time reads as lower FPS; a zero deltaTime frame
        // would add infinity.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            guiText.text = format;

            // Colour bands: red below 10, yellow below 30, green otherwise.
            if (fps < 10)
                guiText.material.color = Color.red;
            else
            {
                if (fps < 30)
                    guiText.material.color = Color.yellow;
                else
                    guiText.material.color = Color.green;
            }
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
