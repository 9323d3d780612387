using UnityEngine;

// Sits on the object of a model's Animation: the clips' events (MyAnimation.Set_Event) call onAnimationEvent
// here, and it passes each on to the event receiver as the function the event names, with the event itself.
[System.Serializable]
public class AnimationEventInfo : MonoBehaviour
{
	public GameObject eventReceiver;

	public virtual void onAnimationEvent(AnimationEvent @event)
	{
		if(eventReceiver) eventReceiver.SendMessage(@event.stringParameter, @event, SendMessageOptions.DontRequireReceiver);
	}
}
