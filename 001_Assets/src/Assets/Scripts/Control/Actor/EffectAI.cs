/*
 * Runs one spawned effect from setup to removal. Awake caches the transform, finds MyAnimation,
 * starts an optional start sound and disables any child fade-out, and Start registers
 * onAnimationEnd as the animation's end callback. Init places, scales and links the effect. A clip
 * named "start" hands off to "loop", and other clips repeat while bLoop is set or call TimeToDie.
 * Once bAnimationEnd is set, Update waits on EndDelayTime and then DeleteAnimation applies
 * endType.
 */
using UnityEngine;



[System.Serializable()]
//--------------------------

public class EffectAI : MonoBehaviour{
	
	
	/// <summary>
	/// Set by Init, returned by Get_ID, and used in the end-sound and debug-check names.
	/// </summary>
	private int ID;
	public BaseAI Creater;
	
	public bool bFollow;
	public bool bRotaion;
	public bool bLoop;
	public bool bAnimationEnd;
	
	/// <summary>
	/// Read by DeleteAnimation: del destroys the GameObject, while close and none leave it in
	/// place.
	/// </summary>
	public EM_EffectEndType endType = EM_EffectEndType.del;
	
	
	public MyAnimation animationCtr;
	public MYTIME EndDelayTime = new MYTIME();
	
	public Transform FollowTransform;
	
	public float Delay;
	
	public AudioClipInfo info_startsound = new AudioClipInfo();
	public AudioClipInfo info_endsound = new AudioClipInfo();
	
	private MyAudio myaudio;
	public TransparentToDelete fadeout;

	public Transform cacheTransform;
	
	//-------------------------
	//-- System function     --
	//-------------------------	
	public virtual void Awake () {
		
		cacheTransform = this.transform;
		
		//找動畫物件
		animationCtr = (MyAnimation)GetComponent("MyAnimation");

		if(info_startsound.clip){
			// The source loops only for a looping clip; TimeToDie later marks it bOnceForDel in
			// every case.
			myaudio = SoundManager.CreateAudio(true,info_startsound.loop,SoundManager.vol_sound,"EffectSound#"+info_startsound.clip.name);
			myaudio.Play(info_startsound.clip);
			myaudio.bOnceForDel = !info_startsound.loop;
		}

		fadeout = (TransparentToDelete)GetComponentInChildren(typeof(TransparentToDelete));
		if(fadeout)
			fadeout.enabled = false;
	}

	public virtual void Start () {
		if(animationCtr != null)
			animationCtr.Set_EndCall(this.onAnimationEnd);
	}
	
	public virtual void Update () {
		if(bAnimationEnd){
			// Polls the timer started by onAnimationEnd("end") or TimeToDie; both End and NoLoop
			// lead to removal.
			MyTimeState EndDelayState = EndDelayTime.CheckEnd(false);
			
			switch(EndDelayState) {
				case MyTimeState.End:
				case MyTimeState.NoLoop:
				this.DeleteAnimation();
				break;
			}
		}
		
		if(bRotaion && this.FollowTransform != null)
			cacheTransform.rotation = this.FollowTransform.rotation;
		
		if(bFollow && this.FollowTransform != null)
			cacheTransform.position = this.FollowTransform.position;
	}
	//-----------------------
	//-- Init              --
	//-----------------------
	
	//初始化
	public virtual void Init(int id, BaseAI Creater, Transform CreateLoc, bool bLoop, bool bFollow, Transform ForwardTarget) {
		// Runs the base Init with rotation off, then moves the effect onto the surface of the
		// creator's collider, on the side that faces ForwardTarget.
		this.Init(id, Creater, CreateLoc, bLoop, bFollow, false);
		
		Vector3 pos = CreateLoc.position;
		Vector3 forward = ForwardTarget.position - pos;
		
		float check_value = 0.01f;
		
		// Skipped when the target lies within 0.01 of CreateLoc on every axis, where the direction
		// would be close to zero.
		if(Mathf.Abs(forward.x) > check_value || Mathf.Abs(forward.y) > check_value || Mathf.Abs(forward.z) > check_value){
			// The ray starts 10 units toward the target and points back at CreateLoc, and 11 units
			// of length carry it just past that point, so the hit is where the line enters the
			// creator's collider from the target side.
			Ray forward_ray = new Ray(pos + forward.normalized * 10, -forward);
			RaycastHit Temp;
			Creater.cacheTransform.collider.Raycast(forward_ray, out Temp, 11);
			cacheTransform.position = Temp.point;
		}
	}
	
	//初始化
	public virtual void Init(int id, BaseAI Creater, Transform CreateLoc, bool bLoop, bool bFollow, bool Rotaion) {
		ID = id;
		cacheTransform.position = CreateLoc.position;

		this.bLoop = bLoop;
		this.Creater = Creater;
		this.bFollow = bFollow;
		this.bRotaion = Rotaion;
		
		if(this.bRotaion && Creater != null)
			cacheTransform.rotation = Creater.cacheTransform.rotation;
		
		if(bFollow)
			this.FollowTransform = CreateLoc;

		if(Creater != null){
			// Multiplies by the creator's current size, for example a localScale of (1,2,1) with
			// size 1.5 becomes (1.5,3,1.5).
			Vector3 scale = this.cacheTransform.localScale;
			scale.x = scale.x * Creater.info_now.size;
			scale.y = scale.y * Creater.info_now.size;
			scale.z = scale.z * Creater.info_now.size;
			this.cacheTransform.localScale = scale;
		}
		bAnimationEnd = false;

		// Only loads the delay; the timer is started later, when the "end" clip finishes or when
		// TimeToDie runs without one.
		EndDelayTime.Set_Block(Delay);
	}
	
	public virtual int Get_ID(){
		return ID;
	}
	//--------------------------
	//-- internal function    --
	//--------------------------
	
	//這個動畫結束了
	public virtual void onAnimationEnd(int index, string clip_name){
		switch(clip_name){
		case "start":
			animationCtr.Play("loop");
			break;
		case "end":
			EndDelayTime.Start();
			bAnimationEnd = true;
			break;
		default:
			if(bLoop){
				animationCtr.Play();
			}else{
				//這個動畫結束了
				this.TimeToDie();
			}
			break;
		}
	}
	
	public virtual void TimeToDie(){
		// Without an "end" clip the effect fades out if it can, and otherwise starts the end
		// delay; with one it plays the clip and times the fade to it.
		if(animationCtr == null || !animationCtr.AnimationClipNameCheck(0,"end","EffectAI "+ID+" TimeToDie")){

			if(fadeout){
				fadeout.enabled = true;
			} else {
				EndDelayTime.Start();
				bAnimationEnd = true;
			}
		}else{
			if(fadeout){
				fadeout.DestroyStartTime = 0;
				// A DestroyTime of 0 takes the length of the "end" clip, so the fade finishes with
				// it.
				if(fadeout.DestroyTime == 0)
					fadeout.DestroyTime = animationCtr.Get_AnimationLength(0,"end");
				fadeout.enabled = true;
			}
			animationCtr.Play("end");
		}

		if(info_endsound.clip){
			// Reuses the start-sound source when there is one.
			if(myaudio == null){
				SoundManager.CreateOnceAudio(info_endsound.clip,SoundManager.vol_sound,"EffectSoundEnd#"+ID);
			}else{
				myaudio.Play(info_endsound.clip,false);
				myaudio.bOnceForDel = true;
			}
		}else if(myaudio){
			myaudio.bOnceForDel = true;
		}
	}	
	
	
	public virtual void DeleteAnimation(){
		switch(this.endType) {
		case EM_EffectEndType.del:
			Destroy(this.gameObject);
			break;
		case EM_EffectEndType.close:
			break;
		case EM_EffectEndType.none:
			break;
		}
		// The reset stops Update from calling this again each frame when the object is kept.
		bAnimationEnd = false;
	}
	
	public virtual bool IsDie(){
		return bAnimationEnd;
	}
}
