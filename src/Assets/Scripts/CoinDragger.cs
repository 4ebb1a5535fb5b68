/*
 * Lets the player drag a coin with the mouse. On press, a ray from the cursor picks an object
 * whose name contains "Coin". While the button is held, that object follows the cursor. Releasing
 * the button ends the drag.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinDragger : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform draggedObject;

    private UnityEngine.Vector3 offset;

    private UnityEngine.Camera mainCamera;

    public virtual void Start()
    {
        this.mainCamera = UnityEngine.GameObject.Find("Main Camera").camera;
    }

    public virtual void Update()
    {
        UnityEngine.Ray ray = this.mainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        if (UnityEngine.Input.GetButtonDown("Fire1"))
        {
            if (!this.draggedObject)
            {
                UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
                if (UnityEngine.Physics.Raycast(ray, out hit, float.PositiveInfinity) && hit.transform.name.Contains("Coin"))
                {
                    this.draggedObject = hit.transform;
                    // The offset keeps the grab point fixed relative to the cursor, so the coin
                    // does not jump to the ray origin.
                    this.offset = this.draggedObject.position - ray.origin;
                }
            }
        }
        else
        {
            if (UnityEngine.Input.GetButtonUp("Fire1"))
            {
                this.draggedObject = null;
            }
        }
        if (this.draggedObject)
        {
            // Only x and y follow the cursor; z keeps the coin's current depth.
            this.draggedObject.position = new UnityEngine.Vector3(ray.origin.x + this.offset.x, ray.origin.y + this.offset.y, this.draggedObject.position.z);
        }
    }
}
