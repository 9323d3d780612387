/*
 * Flies an object along a thrown arc from a random start velocity and stops it at ground level,
 * destroying it then when EndDelete is set.
 */
using System;
using UnityEngine;

[Serializable]
public class Parabola : MonoBehaviour
{
    public float SpeedXmin = -2f;
    public float SpeedXmax = 2f;
    public float SpeedYmin = 1f;
    public float SpeedYmax = 3f;
    public float SpeedZmin = -2f;
    public float SpeedZmax = 2f;
    public bool EndDelete = true;
    private Vector3 Vxyz;
    private float StartTime;
    private Vector3 PositionOrg;
    private float TotalTime;

    public virtual void Start()
    {
        Vxyz.x = UnityEngine.Random.Range(SpeedXmin, SpeedXmax);
        Vxyz.y = UnityEngine.Random.Range(SpeedYmin, SpeedYmax);
        Vxyz.z = UnityEngine.Random.Range(SpeedZmin, SpeedZmax);
        StartTime = Time.time;
        PositionOrg = transform.position;
    }

    public virtual void Update()
    {
        TotalTime = Time.time - StartTime;
        // The position is recomputed from the start point each frame, x and z linearly and y
        // reduced by 9.8*t*t/2, so it depends only on time since Start.
        transform.position = PositionOrg + (Vxyz * TotalTime);
        float newY = transform.position.y - ((9.8f * TotalTime) * TotalTime) / 2f;
        Vector3 position = transform.position;
        position.y = newY;
        transform.position = position;
        // With a collider, the bottom of its bounds must reach y 0; without one, the pivot must
        // drop below 0.
        if (collider)
        {
            if (collider.bounds.min.y <= 0f)
            {
                enabled = false;
            }
        }
        else if (transform.position.y < 0f)
        {
            enabled = false;
        }
        if (EndDelete && !enabled)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
