// Stand-in for NGUI 2.x (Tasharen's UI kit for Unity): widgets that keep their state and draw nothing
// (UILabel.text, UISprite.spriteName, UIInput.text, UICheckbox.isChecked, UISlider.sliderValue), tweens that
// run on unscaled time and reach their end value, layout components that lay out nothing, and the click
// helpers (UIButtonMessage, UIEventListener) that pass a click on. Only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour { }

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public Material material;
	public Texture mainTexture;
	public Transform cachedTransform { get { return transform; } }
	public float alpha { get { return color.a; } set { color.a = value; } }
	/// <summary>
	/// Both are empty here; in NGUI MakePixelPerfect snaps the widget's size and position to whole
	/// pixels and MarkAsChanged has its geometry rebuilt.
	/// </summary>
	public void MakePixelPerfect() { }
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = string.Empty;
	public string text { get { return mText; } set { mText = value ?? string.Empty; } }  // as NGUI: null is empty
	public UIFont font;
	public Color effectColor = Color.black;
	public int maxLineCount;
	public bool password;
	public string processedText { get { return password ? new string('*', text.Length) : text; } }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }
	public UIAtlas atlas;
	public string spriteName = string.Empty;
	public Type type;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { }

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour
{
	public Font dynamicFont;
	public int dynamicFontSize = 16;
	public FontStyle dynamicFontStyle;
}

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// This stub checks only that the widget is active; NGUI also tests it against the panel's
	/// clipping area.
	/// </summary>
	public bool IsVisible(UIWidget w) { return w != null && w.gameObject.activeInHierarchy; }
}

/// <summary>
/// No input is read or dispatched here, so nothing sends OnClick or OnPress; NGUI's UICamera
/// raycasts touches and the mouse and sends those messages.
/// </summary>
public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}

public class UIViewport : MonoBehaviour
{
	public Transform topLeft;
	public Transform bottomRight;
}

/// <summary>
/// This stub, like UIButtonOffset and UIButtonScale, only holds its settings; NGUI's versions tween
/// the target on hover and press.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = Color.white;
	public Color pressed = Color.gray;
	public float duration = 0.2f;
}

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;
	void OnClick() { if (target != null) target.SetActive(state); }
}

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover;
	public Vector3 pressed;
	public float duration = 0.2f;
}

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}

/// <summary>
/// No handler here, so nothing plays; NGUI's plays audioClip when the trigger happens.
/// </summary>
public class UIButtonSound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease }
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
}

// Sends functionName to target (or to its own object) when the trigger happens, with the clicked object.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
	public GameObject target;
	public string functionName = string.Empty;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() { if (trigger == Trigger.OnClick) Send(); }
	void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
	void OnPress(bool isPressed)
	{
		if (isPressed ? trigger == Trigger.OnPress : trigger == Trigger.OnRelease) Send();
	}
	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }
}

// A toggle: a click checks it (or flips it); checking one of a radio group unchecks the others.
public class UICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(bool state);
	public OnStateChange onStateChange;
	public Transform radioButtonRoot;
	public bool startsChecked = true;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool state;
	bool begun;

	void Start()
	{
		if (!begun) { begun = true; state = !startsChecked; Set(startsChecked); }
	}
	void OnClick()
	{
		if (enabled) isChecked = radioButtonRoot == null ? !isChecked : true;
	}
	public bool isChecked
	{
		get { return begun ? state : startsChecked; }
		set
		{
			if (!begun) { startsChecked = value; return; }
			if (radioButtonRoot == null || value) Set(value);
		}
	}
	void Set(bool value)
	{
		if (state == value) return;
		if (value && radioButtonRoot != null)
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (other != this && other.radioButtonRoot == radioButtonRoot) other.Set(false);
		state = value;
		if (onStateChange != null) onStateChange(state);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIInput : MonoBehaviour
{
	public delegate void OnSubmit(string inputString);
	public UILabel label;
	public string defaultText = string.Empty;
	public bool isPassword;
	public OnSubmit onSubmit;
	string value = string.Empty;

	// As NGUI does, the input's label is the one under it when none was set.
	void Awake()
	{
		if (label == null) label = GetComponentInChildren<UILabel>();
		if (label == null) label = new GameObject("Label").AddComponent<UILabel>();
		label.transform.parent = transform;
	}

	public string text
	{
		get { return value; }
		set
		{
			this.value = value ?? string.Empty;
			if (label != null) label.text = this.value.Length > 0 ? (isPassword ? new string('*', this.value.Length) : this.value) : defaultText;
		}
	}
}

public class UISlider : IgnoreTimeScale
{
	public delegate void OnValueChange(float val);
	public OnValueChange onValueChange;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float value = 1f;

	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (this.value == v) return;
			this.value = v;
			if (onValueChange != null) onValueChange(v);
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue;
}

public class UIGrid : MonoBehaviour
{
	/// <summary>
	/// Setting this does nothing in this stub; in NGUI the grid, and likewise UITable, repositions
	/// its children on its next update and clears the flag.
	/// </summary>
	public bool repositionNow;
}

public class UITable : MonoBehaviour
{
	public bool repositionNow;
}

public class UIDraggablePanel : IgnoreTimeScale
{
	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	public UIPanel panel { get { UIPanel p = GetComponent<UIPanel>(); return p != null ? p : gameObject.AddComponent<UIPanel>(); } }
	public void Press(bool pressed) { if (!pressed && onDragFinished != null) onDragFinished(); }
	/// <summary>
	/// Empty here; NGUI's moves the panel's contents back to their starting position.
	/// </summary>
	public void ResetPosition() { }
}

public class UIDraggableCamera : IgnoreTimeScale { }

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}

// A tween runs from its start to its end on unscaled time once enabled; at the end it disables itself (Once),
// then calls onFinished and sends callWhenFinished to eventReceiver.
public class UITweener : IgnoreTimeScale
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }
	public delegate void OnFinished(UITweener tween);

	public Method method;
	public Style style;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished = string.Empty;
	public OnFinished onFinished;
	float factor;
	float amountPerDelta = 1f;
	float startTime = -1f;

	public float tweenFactor { get { return factor; } }

	void OnEnable() { startTime = -1f; }

	void Update()
	{
		float step = Engine.step;
		if (startTime < 0f) startTime = Time.realtimeSinceStartup + delay;
		if (Time.realtimeSinceStartup < startTime) return;
		factor += duration > 0f ? amountPerDelta * step / duration : amountPerDelta * 1000f;
		bool finished = false;
		if (style == Style.Loop) { if (factor > 1f) factor -= Mathf.Floor(factor); }
		else if (style == Style.PingPong)
		{
			if (factor > 1f) { factor = 1f - (factor - 1f); amountPerDelta = -amountPerDelta; }
			else if (factor < 0f) { factor = -factor; amountPerDelta = -amountPerDelta; }
		}
		else if (factor >= 1f || factor <= 0f) { factor = Mathf.Clamp01(factor); finished = true; }
		Sample(factor, finished);
		if (!finished) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void Sample(float f, bool isFinished)
	{
		float v = Mathf.Clamp01(f);
		if (method == Method.EaseIn) v = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - v));
		else if (method == Method.EaseOut) v = Mathf.Sin(0.5f * Mathf.PI * v);
		else if (method == Method.EaseInOut) v = v - Mathf.Sin(v * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(v) : v, isFinished);
	}

	protected virtual void OnUpdate(float f, bool isFinished) { }

	public void Play(bool forward)
	{
		amountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
	}
	public void Reset()
	{
		factor = amountPerDelta < 0f ? 1f : 0f;
		Sample(factor, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float f, bool isFinished) { transform.localPosition = from * (1f - f) + to * f; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f, bool isFinished) { transform.localScale = from * (1f - f) + to * f; }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f, bool isFinished)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, f);
	}
}
