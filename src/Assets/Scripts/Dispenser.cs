/*
 * Spawns one coin at a time as its own child and keeps the score. When no child exists and no
 * spawn is pending, Update starts Create. Create waits 0.3 s, then instantiates a prefab from
 * coin. Multipliers stay on until the next SubScore.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Dispenser : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform[] coin;

    private UnityEngine.Transform currentChild;

    public int score;

    public bool creating;

    public UnityEngine.Transform controller;

    public bool x2Multiplier;

    public bool x3Multiplier;

    public virtual void Start()
    {
        this.score = 0;
    }

    public virtual void Update()
    {
        // currentChild reads as null once the spawned coin is destroyed, which triggers the next
        // spawn.
        if (this.currentChild == null && !this.creating)
        {
            this.StartCoroutine(this.Create());
            // Setting creating stops Update from starting a second coroutine during the wait.
            this.creating = true;
        }
    }

    public virtual void OnGUI()
    {
        UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - UnityEngine.Screen.width / 2.1f, UnityEngine.Screen.height / 2 - UnityEngine.Screen.height / 2.2f, UnityEngine.Screen.width / 4, UnityEngine.Screen.height / 9), "Score: " + this.score);
    }

    public virtual IEnumerator Create()
    {
        yield return new UnityEngine.WaitForSeconds(0.3f);
        this.creating = false;
        // Seeding from game time in whole seconds makes spawns within the same second draw the
        // same number.
        UnityEngine.Random.seed = (int)UnityEngine.Time.time;
        int rnd = UnityEngine.Random.Range(0, 101);
        UnityEngine.Debug.Log(rnd);
        // Rolls 0 to 10 map to index 6 or 7 (7 gives 7%2+6 = 7). Rolls 11 to 100 map to 0 to 5 (23
        // gives 5). So coin needs at least eight entries.
        if (rnd >= 0 && rnd <= 10)
        {
            rnd = rnd % 2 + 6;
        }
        else
        {
            rnd %= 6;
        }
        this.currentChild = (UnityEngine.Transform)UnityEngine.Object.Instantiate(this.coin[rnd], this.transform.position, this.transform.rotation);
        this.currentChild.parent = this.transform;
    }

    public virtual void AddScore(int baseScore)
    {
        if (this.x2Multiplier)
        {
            baseScore *= 2;
        }
        // With both flags set, the score is multiplied by six.
        if (this.x3Multiplier)
        {
            baseScore *= 3;
        }
        this.score += baseScore;
    }

    public virtual void SubScore(int baseScore)
    {
        this.score -= baseScore;
        if (this.x2Multiplier || this.x3Multiplier)
        {
            this.x2Multiplier = false;
            this.x3Multiplier = false;
        }
    }

    public virtual void x2Multiply()
    {
        this.x2Multiplier = true;
    }

    public virtual void x3Multiply()
    {
        this.x3Multiplier = true;
    }

    public virtual void AddTime()
    {
        ((Controller)this.controller.GetComponent(typeof(Controller))).AddTime();
    }
}
