/*
 * Counts a minutes:seconds clock down by frame time and writes it to the object named "TimerText".
 * Seconds below ten get a leading zero. At 0:00 the clock is held there.
 */
using System;
using UnityEngine;

[Serializable]
public class Timer : UnityEngine.MonoBehaviour
{
    public float Seconds;

    public float Minutes;

    public Timer()
    {
        this.Seconds = 59;
    }

    public virtual void Update()
    {
        if (this.Seconds <= 0)
        {
            // With minutes left, seconds wrap to 59 and a minute is taken. With none left, both
            // stay at zero.
            this.Seconds = 59;
            if (this.Minutes >= 1)
            {
                this.Minutes = this.Minutes - 1;
            }
            else
            {
                this.Minutes = 0;
                this.Seconds = 0;
                UnityEngine.GameObject.Find("TimerText").guiText.text = this.Minutes.ToString("f0") + ":0" + this.Seconds.ToString("f0");
            }
        }
        else
        {
            this.Seconds = this.Seconds - UnityEngine.Time.deltaTime;
        }
        // Rounding matches ToString("f0"), so 9.6 shows as "10" and gets no extra zero.
        if (UnityEngine.Mathf.Round(this.Seconds) <= 9)
        {
            UnityEngine.GameObject.Find("TimerText").guiText.text = this.Minutes.ToString("f0") + ":0" + this.Seconds.ToString("f0");
        }
        else
        {
            UnityEngine.GameObject.Find("TimerText").guiText.text = this.Minutes.ToString("f0") + ":" + this.Seconds.ToString("f0");
        }
    }
}
