/*
 * Shows the saved score on this object's text and returns to scene 0 as soon as any touch is
 * present.
 */
using System;
using UnityEngine;

[Serializable]
public class End : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        this.guiText.text = "Score:" + UnityEngine.PlayerPrefs.GetInt("Score");
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.touchCount >= 1)
        {
            UnityEngine.Application.LoadLevel(0);
        }
    }
}
