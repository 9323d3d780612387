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
        int num = UnityEngine.Random.Range(0, 8);
        switch (num)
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
        Vector3 vector = Vxyz.normalized * Speed * Time.deltaTime;
        if (vector.magnitude < magnitude)
        {
            transform.position += vector;
            Vxyz -= vector;
            float num2 = (orgSpeed * Friction) * Time.deltaTime;
            orgSpeed += num2;
            Speed -= num2;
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
