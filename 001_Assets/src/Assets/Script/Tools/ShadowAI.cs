/*
 * Spawns a shadow object from a prefab as a child of this object, scaled and offset by ForceY.
 * When GameOption.highQuality is set and highQualityShow is off, it removes itself instead.
 * Set_Size rescales the shadow and works only after Start has created it.
 */
using System;
using UnityEngine;

[Serializable]
public class ShadowAI : MonoBehaviour
{
	public float ShadowSize = 1.0f;
	public GameObject ShadowPrefab;
    public float ForceY = 0.01f;
    public bool highQualityShow = false;
	
	public GameObject Shadow;
    float mForceY = 0.05f;

    Transform mTransform;

    public virtual void Start()
    {
        if (GameOption.highQuality && !highQualityShow)
            GameObject.Destroy(this);
        else
        {
            // A size of 0 is treated as 1, so the shadow is never spawned at zero scale.
            if (ShadowSize == 0)
                ShadowSize = 1.0f;
            Shadow = (GameObject)MonoBehaviour.Instantiate(ShadowPrefab, transform.position, Quaternion.identity);
            mTransform = Shadow.transform;
            // A ForcePos is added to the shadow, with y of force_pos set to 0.05 plus ForceY and
            // the second entry of bForce turned on.
            ForcePos pos = (ForcePos)Shadow.AddComponent(typeof(ForcePos));
            pos.force_pos.y = 0.05f + ForceY;
            pos.bForce[1] = true;
            mTransform.parent = transform;
            mTransform.localScale = new Vector3(ShadowSize,ShadowSize,ShadowSize);

            mTransform.localPosition = new Vector3(0, ForceY, 0);
        }
	}

	public virtual GameObject GetShadowObj()
	{
		return Shadow;
	}

	public virtual void Set_Size(float size)
	{
        mTransform.localScale = new Vector3(size,mTransform.localScale.y,mTransform.localScale.z);
        mTransform.localScale = new Vector3(mTransform.localScale.x, size, mTransform.localScale.z);
        mTransform.localScale = new Vector3(mTransform.localScale.x, mTransform.localScale.y, size);
	}

	public virtual void LateUpdate()
	{
	}
}
