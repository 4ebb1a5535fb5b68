/*
 * Runs the round clock by polling the Timer on the counter every frame. In the last five seconds
 * it swaps the hole for a larger collider. At 0:00 it saves the Dispenser's score and loads scene
 * 1. AddTime extends the Timer by five seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Controller : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUIText counter;

    public UnityEngine.Transform hole;

    public UnityEngine.Transform holeColl;

    public UnityEngine.Transform dispenser;

    public virtual void Start()
    {
        // Clearing the score here means scene 1 only sees a score written when a round ends.
        UnityEngine.PlayerPrefs.SetInt("Score", 0);
    }

    public virtual void Update()
    {
        if (((Timer)counter.GetComponent(typeof(Timer))).Minutes == 0 && ((Timer)counter.GetComponent(typeof(Timer))).Seconds == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("Score", ((Dispenser)dispenser.GetComponent(typeof(Dispenser))).score);
            UnityEngine.Application.LoadLevel(1);
        }
        // The hole check limits this to one frame, since the destroyed object afterwards compares
        // false.
        if (((Timer)counter.GetComponent(typeof(Timer))).Minutes == 0 && ((Timer)counter.GetComponent(typeof(Timer))).Seconds <= 5 && this.hole)
        {
            UnityEngine.Object.Destroy(this.hole.gameObject);
            UnityEngine.BoxCollider collider = this.holeColl.collider as UnityEngine.BoxCollider;
            collider.size = new UnityEngine.Vector3(1, 1, 5);
        }
    }

    public virtual void AddTime()
    {
        if (((Timer)counter.GetComponent(typeof(Timer))).Seconds < 55)
        {
            ((Timer)counter.GetComponent(typeof(Timer))).Seconds = ((Timer)counter.GetComponent(typeof(Timer))).Seconds + 5;
        }
        else
        {
            // Example: Seconds 57 gives 60 - 62 = -2, which is flipped to 2 while Minutes rises by
            // one, so 0:57 becomes 1:02.
            int negSeconds = (int)(60 - (((Timer)counter.GetComponent(typeof(Timer))).Seconds + 5));
            negSeconds = negSeconds * -1;
            ((Timer)counter.GetComponent(typeof(Timer))).Seconds = negSeconds;
            ((Timer)counter.GetComponent(typeof(Timer))).Minutes = ((Timer)counter.GetComponent(typeof(Timer))).Minutes + 1;
        }
    }
}
