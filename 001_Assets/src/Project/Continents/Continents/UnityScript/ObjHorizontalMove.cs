/*
 * Slides an object once over a random horizontal distance and lets it slow down on the way. Start
 * picks the offset still to travel, and Update spends it frame by frame until a step would
 * overshoot the offset or the speed runs out, then disables itself.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjHorizontalMove : MonoBehaviour
{
    public float DisXmin;
    public float DisXmax;
    public float DisZmin;
    public float DisZmax;
    public float Speed;
    public float Friction;
    private Vector3 Vxyz;
    private float orgSpeed;
    private MYTIME time = new MYTIME();

    public virtual void Main()
    {
    }

    public virtual void Start()
    {
        // Range over ints excludes the upper bound, so 0 to 7: cases 0 to 3 move along one axis, 4
        // to 7 diagonally.
        int direction = UnityEngine.Random.Range(0, 8);
        switch (direction)
        {
            case 0:
                Vxyz.z = UnityEngine.Random.Range(DisZmin, DisZmax);
                break;

            case 1:
                Vxyz.z = -UnityEngine.Random.Range(DisZmin, DisZmax);
                break;

            case 2:
                Vxyz.x = UnityEngine.Random.Range(DisXmin, DisXmax);
                break;

            case 3:
                Vxyz.x = -UnityEngine.Random.Range(DisXmin, DisXmax);
                break;

            case 4:
                Vxyz.x = UnityEngine.Random.Range(DisXmin, DisXmax);
                Vxyz.z = UnityEngine.Random.Range(DisZmin, DisZmax);
                break;

            case 5:
                Vxyz.x = UnityEngine.Random.Range(DisXmin, DisXmax);
                Vxyz.z = -UnityEngine.Random.Range(DisZmin, DisZmax);
                break;

            case 6:
                Vxyz.x = -UnityEngine.Random.Range(DisXmin, DisXmax);
                Vxyz.z = UnityEngine.Random.Range(DisZmin, DisZmax);
                break;

            case 7:
                Vxyz.x = -UnityEngine.Random.Range(DisXmin, DisXmax);
                Vxyz.z = -UnityEngine.Random.Range(DisZmin, DisZmax);
                break;
        }
        orgSpeed = Speed;
    }

    public virtual void Update()
    {
        float magnitude = Vxyz.magnitude;
        Vector3 step = Vxyz.normalized * Speed * Time.deltaTime;
        // The last partial step is not taken, so the object stops short of the full offset.
        if (step.magnitude < magnitude)
        {
            transform.position += step;
            Vxyz -= step;
            // The loss grows each frame because orgSpeed absorbs it: Speed 4, Friction 0.5,
            // deltaTime 0.1 gives loss 0.2 (Speed 3.8, orgSpeed 4.2), then 0.21.
            float speedLoss = (orgSpeed * Friction) * Time.deltaTime;
            orgSpeed += speedLoss;
            Speed -= speedLoss;
            if (Speed < 0f)
            {
                enabled = false;
            }
        }
        else
        {
            enabled = false;
        }
    }
}
