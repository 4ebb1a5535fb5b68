using System;
using UnityEngine;

[Serializable]
public class CoinDragger : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform @object;

    private UnityEngine.Vector3 offSet;

    private UnityEngine.Camera Scamera;

    public virtual void Start()
    {
        this.Scamera = UnityEngine.GameObject.Find("Main Camera").camera;
    }

    public virtual void Update()
    {
        UnityEngine.Ray ray = this.Scamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
        if (UnityEngine.Input.GetButtonDown("Fire1"))
        {
            if (!(bool)this.@object)
            {
                UnityEngine.RaycastHit hit = new UnityEngine.RaycastHit();
                if (UnityEngine.Physics.Raycast(ray, out hit, float.PositiveInfinity) && ((UnityEngine.Component)hit.transform).name.Contains("Coin"))
                {
                    this.@object = hit.transform;
                    this.offSet = this.@object.position - ray.origin;
                }
            }
        }
        else
        {
            if (UnityEngine.Input.GetButtonUp("Fire1"))
            {
                this.@object = null;
            }
        }
        if ((bool)this.@object)
        {
            this.@object.position = new UnityEngine.Vector3(ray.origin.x + this.offSet.x, ray.origin.y + this.offSet.y, this.@object.position.z);
        }
    }
}
