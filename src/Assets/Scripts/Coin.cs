using System;
using UnityEngine;

[Serializable]
public class Coin : UnityEngine.MonoBehaviour
{
    public float _horizontalLimit = 2.5f;

    public float _verticalLimit = 2.5f;

    public float dragSpeed = 0.1f;

    public UnityEngine.Transform cachedTransform;

    public UnityEngine.Vector3 startingPos;

    public int scoreGiven = 5;

    public string slotColor;

    public CoinMode mode;

    public virtual void Start()
    {
        // Both are captured once at spawn, so DragObject clamps against the spawn point, not
        // against the last dragged position.
        this.cachedTransform = this.transform;
        this.startingPos = this.cachedTransform.position;
    }

    public virtual void Update()
    {
        if (UnityEngine.Input.touchCount > 0)
        {
            UnityEngine.Vector2 deltaPosition = UnityEngine.Input.GetTouch(0).deltaPosition;
            UnityEngine.TouchPhase phase = UnityEngine.Input.GetTouch(0).phase;
            // A touch that begins this frame does not drag; only Moved phases move the coin.
            if (phase == UnityEngine.TouchPhase.Began)
            {
                return;
            }
            if (phase == UnityEngine.TouchPhase.Moved)
            {
                this.DragObject(deltaPosition);
            }
        }
    }

    public virtual void DragObject(UnityEngine.Vector2 deltaPosition)
    {
        // Screen delta is scaled into world units. For example, a 10 px move times 0.1 gives 1
        // unit, and the result is clamped to startingPos ±2.5 on x and y. z is kept.
        this.cachedTransform.position = new UnityEngine.Vector3(UnityEngine.Mathf.Clamp(deltaPosition.x * this.dragSpeed + this.cachedTransform.position.x, this.startingPos.x - this._horizontalLimit, this.startingPos.x + this._horizontalLimit), UnityEngine.Mathf.Clamp(deltaPosition.y * this.dragSpeed + this.cachedTransform.position.y, this.startingPos.y - this._verticalLimit, this.startingPos.y + this._verticalLimit), this.cachedTransform.position.z);
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider hit)
    {
        UnityEngine.Debug.Log(hit.transform.name);
        // Every mode above Normal matches any slot, so reordering CoinMode changes which coins
        // always score.
        if (hit.transform.tag == this.slotColor || hit.transform.tag == "SlotArcobaleno" || this.mode > CoinMode.Normal)
        {
            // The multiplier is set before AddScore, so the coin that turns on X2 already scores
            // 10 instead of 5.
            if (this.mode == CoinMode.X2)
            {
                ((Dispenser)this.transform.parent.transform.GetComponent(typeof(Dispenser))).x2Multiply();
            }
            if (this.mode == CoinMode.X3)
            {
                ((Dispenser)this.transform.parent.transform.GetComponent(typeof(Dispenser))).x3Multiply();
            }
            if (this.mode == CoinMode.TimeCoin)
            {
                ((Dispenser)this.transform.parent.transform.GetComponent(typeof(Dispenser))).AddTime();
            }
            ((Dispenser)this.transform.parent.transform.GetComponent(typeof(Dispenser))).AddScore(this.scoreGiven);
            // The coin is destroyed on both paths, which nulls Dispenser.currentChild and lets the
            // next coin spawn.
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else
        {
            ((Dispenser)this.transform.parent.transform.GetComponent(typeof(Dispenser))).SubScore(this.scoreGiven);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
