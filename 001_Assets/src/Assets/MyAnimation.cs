/*
 * Drives a list of animation entries on one game object through index-based calls, with most
 * overloads defaulting to entry 0. Awake initialises every entry with the owning object. Update
 * then polls each entry every frame: when an entry has stopped and its end flag is set, it fires
 * that entry's end callbacks and may restart it. Clip events are built here and recorded in a
 * static list shared by every instance. Each recorded event calls "onAnimationEvent" on the
 * receiver and carries the target function name and frame as parameters, and the list is used to
 * avoid registering the same event twice.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MyAnimation : MonoBehaviour {
	public bool b_NoPlay = false;
	/// <summary>
	/// Awake copies b_NoPlay into b_OrgNoPlay; nothing else in this class reads either flag.
	/// </summary>
	public bool b_OrgNoPlay = false;

	public List<AnimationInfo> List_Animationinfo = new List<AnimationInfo>();
	
	// List of all current animation event
	[System.NonSerialized]
	static public List<AnimationEvent> EventList = new List<AnimationEvent>();
	
	/// <summary>
	/// Each entry must be initialised with the game object before Update or any other call uses it.
	/// </summary>
	public virtual void Awake(){
		b_OrgNoPlay = b_NoPlay;
		//变成List了所以需要init每个
		for(int i=0; i<List_Animationinfo.Count; i++)
			List_Animationinfo[i].Init(gameObject);
	}
	
	public virtual void Update(){
		for(int i=0; i<List_Animationinfo.Count; i++){
			if(List_Animationinfo[i].animation == null)
				Debug.LogWarning("index : ["+i+"], no animation");
			else{
				if(!List_Animationinfo[i].IsPlaying() &&	//if not playing, then call anime end
				   List_Animationinfo[i].bSendAnimationEnd){	//if no lock sending this end, then send

					// The flag is cleared before the callbacks run, so a stopped entry reports its
					// end only once until the flag is set again.
					List_Animationinfo[i].bSendAnimationEnd=false;
					List_Animationinfo[i].CallEnd(i);
					// With auto replay on, the entry restarts straight after its end callbacks
					// have run.
					if(List_Animationinfo[i].bAutoReplay){
						List_Animationinfo[i].Play();
					}
				}
			}
		}
	}
	//check index
	public virtual bool AnimationIndexCheck(int index, string whocheck){
		// Passes whenever index is below the entry count; the whocheck tag is not used.
		return index<List_Animationinfo.Count;
	}
	
	public virtual bool AnimationClipNameCheck(int index, string clip_name, string whocheck){
		if(!AnimationIndexCheck(index, "AnimationClipNameCheck")) return false;
		else if(List_Animationinfo[index].animation[clip_name] == null){
			return false;
		}
		else return true;
	}
	
	public virtual bool AnimationCheck(int index, string clip_name, string whocheck){
		bool AniIndexCheck_Result = AnimationIndexCheck(index,whocheck);
		// The clip lookup runs only when the index passed, so it never indexes the list with an
		// out-of-range value.
		bool AniCheck_Result = AniIndexCheck_Result? AnimationClipNameCheck(index,clip_name,whocheck):false;
		
		if(!AniIndexCheck_Result||!AniCheck_Result) return false;
		else return true;
	}
	
	public virtual void Set_AnimationSpeed(string clip_name, float speed, float rate){
		Set_AnimationSpeed(0, clip_name, speed, rate);
	}
	
	public virtual void Set_AnimationSpeed(int index, string clip_name, float speed, float rate){
		if(!AnimationIndexCheck(index, "Set_AnimationSpeed")) return;
		// Only speed is made non-negative, before the rate is applied; for example, speed 2 at
		// rate 1.5 sets the clip to 3.
		speed = Mathf.Abs(speed);
		List_Animationinfo[index].SetAnimationSpeed(clip_name, speed * rate);
	}

	public virtual void SetAllAnimationSpeed(int index, float speed, float rate){
		if(!AnimationIndexCheck(index, "Set_AnimationSpeed")) return;
		// Here the product is made non-negative, so speed -2 at rate 1.5 sets every clip to 3.
		speed = Mathf.Abs(speed * rate);
		List_Animationinfo[index].SetAllAnimationSpeed(speed);
	}
	
	public virtual void AddAllAnimationSpeed(int index, float addition){
		if(!AnimationIndexCheck(index, "Set_AnimationSpeed")) return;
		// The addition is made non-negative, so this call can only raise speeds.
		addition = Mathf.Abs(addition);
		List_Animationinfo[index].AddAllAnimationSpeed(addition);
	}

	public virtual void Set_EndCall(AnimationInfo_EndCall fun){
		Set_EndCall(0, fun);
	}
	
	public virtual void Set_EndCall(int index, AnimationInfo_EndCall fun){
		if(!AnimationIndexCheck(index, "Set_EndCall")) return;
		
		// Duplicates are not filtered: a delegate added twice is stored twice, and each
		// Del_EndCall removes one copy.
		List_Animationinfo[index].List_EndCall.Add(fun);
	}

	public virtual void Set_EndCallAll(AnimationInfo_EndCall fun){
		for(int i = 0; i < List_Animationinfo.Count; i ++)
			List_Animationinfo[i].List_EndCall.Add(fun);
	}

	public virtual void Del_EndCall(AnimationInfo_EndCall fun){
		Del_EndCall(0, fun);
	}
	
	public virtual void Del_EndCall(int index, AnimationInfo_EndCall fun){
		if(!AnimationIndexCheck(index, "Del_EndCall")) return;
		
		List_Animationinfo[index].List_EndCall.Remove(fun);
	}
	
	public virtual void Set_Event(string clip_name, string fun_name, int eventFrame){
		Set_Event(0, clip_name, fun_name, eventFrame, null);
	}
	
	public virtual void Set_Event(int index, string clip_name, string fun_name, int eventFrame){
		Set_Event(index, clip_name, fun_name, eventFrame, null);
	}

	public virtual void Set_Event(string clip_name, string fun_name, int eventFrame, GameObject callObj){
		Set_Event(0, clip_name, fun_name, eventFrame, callObj);
	}
	
	public virtual AnimationEvent Set_Event(int index, string clip_name, string fun_name, int eventFrame, GameObject callObj){
		// The receiver is replaced only when a call object is given; otherwise the entry keeps its
		// current receiver.
		if(callObj) List_Animationinfo[index].@event.eventReceiver = callObj;
		
		AnimationClip ani_clip = List_Animationinfo[index].animation.GetClip(clip_name);

		if(ani_clip){
			foreach(AnimationEvent ae in EventList){
				// Because EventList is static, a match from any instance is returned instead of
				// adding a second event to the same clip.
				if(ae.stringParameter == fun_name && ae.intParameter == eventFrame && ae.objectReferenceParameter == ani_clip){
					return ae;
				}
			}

			AnimationEvent event_sample = new AnimationEvent();
			// Every event goes to the same receiver method, which gets the wanted function name in
			// stringParameter and the frame in intParameter.
			event_sample.functionName = "onAnimationEvent";
			event_sample.objectReferenceParameter = ani_clip;
			event_sample.intParameter = eventFrame;
			event_sample.stringParameter = fun_name;
			// Frames are converted to seconds at 30 per second; for example, frame 45 fires at 1.5
			// s.
			event_sample.time = eventFrame / 30f;
			ani_clip.AddEvent(event_sample);
			
			EventList.Add(event_sample);
			return event_sample;
		}
		return null;
	}
	
	public virtual void Del_Event(int index, string clip_name, string fun_name, int eventFrame, GameObject callObj){
		AnimationClip ani_clip = List_Animationinfo[index].animation.GetClip(clip_name);
		for(int i = 0; i < EventList.Count; i ++){
			// Only the first record matching name, frame and clip is removed from the shared list.
			if(fun_name == EventList[i].stringParameter && EventList[i].intParameter == eventFrame && EventList[i].objectReferenceParameter == ani_clip){
				EventList.RemoveAt(i);
				break;
			}
		}
	}
	
	public virtual void Del_Event(AnimationEvent @event){
		EventList.Remove(@event);
	}
	
	public virtual void Play(){
		Play(0, null);
	}
	
	public virtual void Play(int index){
		Play(index, null);
	}
	
	public virtual void Play(string clip_name){
		Play(0, clip_name);
	}

	public virtual void PlayAll(){
		for(int i = 0; i < List_Animationinfo.Count; i ++){
			Play(i);
		}
	}

	public virtual void PlayAll(string clip_name){
		for(int i = 0; i < List_Animationinfo.Count; i ++){
			Play(i, clip_name);
		}
	}
	
	public virtual bool Play(int index, string clip_name){
		// A null or empty name falls back to the entry's current clip, so Play() restarts whatever
		// that entry last played.
		if(clip_name==null || clip_name.Length < 1)	clip_name = List_Animationinfo[index].clip_nowPlay;		
		
		if(AnimationCheck(index,clip_name,"Play")){
			List_Animationinfo[index].Play(clip_name);
			return true;
		}
		else return false;
	}
		
	public virtual bool IsPlaying(){ 
		return IsPlaying(0);
	}

	public virtual bool IsPlaying(string clip_name){ 
		return IsPlaying(0, clip_name);
	}
	
	public virtual bool IsPlaying(int index){ 
		//check index
		if(!AnimationIndexCheck(index, "IsPlaying(no clip name)")) return false;
		
		return List_Animationinfo[index].IsPlaying();
	}
	
	public virtual bool IsPlaying(int index, string clip_name){
		if(!AnimationCheck(index, clip_name, "IsPlaying")) return false;
		
		if(List_Animationinfo[index].IsPlaying(clip_name)) return true;
		else return false;
		
	}
	
	public virtual string Get_PlayingAnime(int index){
		// An out-of-range index yields an empty string instead of a clip name.
		if(!AnimationIndexCheck(index, "Get_PlayinAnime")) return string.Empty;
		else return List_Animationinfo[index].clip_nowPlay;
	}
	
	public virtual void Stop(int index){
		if(!AnimationIndexCheck(index, "Stop")) return;
		List_Animationinfo[index].animation.Stop();
		// Clearing the flag keeps Update from firing end callbacks or an auto replay for an entry
		// that was stopped on purpose.
		List_Animationinfo[index].bSendAnimationEnd = false; 	//no send end 
	}
	
	public virtual void Pause(){
		Pause(0);
	}
	
	public virtual void Pause(int index){
		if(!AnimationIndexCheck(index, "Pause")) return;
		List_Animationinfo[index].Pause();
	}
	
	public virtual void Continue(){
		Continue(0);
	}

	public virtual void Continue(int index){
		
		if(!AnimationIndexCheck(index, "Continue")) return;
		List_Animationinfo[index].Continue();
	}
	
	public virtual float Get_AnimationLength(int index){
		// Measures whichever clip the entry currently holds as playing.
		return Get_AnimationLength(index, Get_PlayingAnime(index));
	}
	
	public virtual float Get_AnimationLength(int index, string clip_name){
		//check index
		if(!AnimationIndexCheck(index, "Get_AnimationLength")) return 0;
		//check clip_name
		else if(!AnimationCheck(index,clip_name,"Get_AnimationLength")) return 0;
		else return List_Animationinfo[index].GetAnimationLength(clip_name);
	}

	public virtual AnimationClip GetClip(int index, string clipName){
		//check index
		if(!AnimationIndexCheck(index, "GetClip")) return null;
		else return List_Animationinfo[index].animation.GetClip(clipName);
	}

	public virtual void VisibleModel(int index, bool visible){
		if(!AnimationIndexCheck(index, "VisibleModel")) return;
		
		List_Animationinfo[index].VisibleModel(visible);
	}
	
	static public void ReleaseEvent(){
		// Because the list is static, this clears the event records for every instance at once.
		EventList.Clear();
	}
}
