// Stand-in for the Unity engine (UnityEngine.dll, Unity 4.x API): only the members the game calls, behaving as
// Unity documents them. Objects, components and the transform hierarchy; the frame loop (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy); coroutines; SendMessage; DontDestroyOnLoad; LoadLevel through a scene
// table that the start fills; Resources (TextAssets from the game's Resources folders, blank placeholders for
// missing prefabs and art); PlayerPrefs kept in a file; WWW for file:// and http://; fixed-step Time; Debug.
// Rendering, audio, physics, particles, GUI and the Android Java classes are plain holders: they draw, play and
// collide nothing. The Engine class at the end is the host's side: the start (player/) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum KeyCode { None = 0, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	/// <summary>
	/// The type given is not read anywhere here, so AddComponent never adds the required component,
	/// while Unity adds it along with the script that asks for it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	// ---------------------------------------------------------------- objects

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public int GetInstanceID() { return id; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			// Only GameObjects and components wait in the queue that EndOfFrame clears. Any other
			// object, such as a Material or an AssetBundle, is marked destroyed at once, while
			// Unity delays every Destroy until after the current Update loop.
			if (obj is GameObject || obj is Component) Engine.Later(Time.time + t, obj);
			else obj.destroyed = true;
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Engine.DestroyNow(obj);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, position, rotation);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;
		internal bool keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			components.Add(new Transform { owner = this });
			if (!asset) Engine.live.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !asset && !destroyed && active && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) Engine.Activate(this, !before);
		}

		public Component AddComponent(Type type) { return Engine.Add(this, type); }
		public T AddComponent<T>() where T : Component { return (T)Engine.Add(this, typeof(T)); }
		public Component AddComponent(string className) { return Engine.Add(this, Engine.FindType(className)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}
		public T[] GetComponents<T>() where T : Component
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}
		public Component GetComponentInChildren(Type type)
		{
			return Engine.Tree(this, false).SelectMany(g => g.components)
				.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			return Engine.Tree(this, includeInactive).SelectMany(g => g.components)
				.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && Engine.Call(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.live.ToArray())
				if (go.activeInHierarchy && (go.name == name || Engine.PathOf(go).EndsWith("/" + name)))
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return owner.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;
		internal bool awoken, started, enableSent;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && owner.activeInHierarchy && awoken) Engine.SendEnable(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (parentT == value) return;
				Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
				bool before = owner.activeInHierarchy;
				parentT?.children.Remove(this);
				parentT = value;
				parentT?.children.Add(this);
				position = p; rotation = r;
				Vector3 ps = parentT == null ? Vector3.one : parentT.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (before != owner.activeInHierarchy) Engine.Activate(owner, !before);
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Matrix4x4 localToWorldMatrix { get { return new Matrix4x4(this); } }
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(Div(q.x, s.x), Div(q.y, s.y), Div(q.z, s.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Rotate(float x, float y, float z) { lr = lr * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 angles) { Rotate(angles.x, angles.y, angles.z); }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position = position + (space == Space.World ? v : rotation * v); }
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
		}
		public void LookAt(Transform target) { LookAt(target.position); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}

	// ---------------------------------------------------------------- maths

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		/// <summary>
		/// Equals here uses the approximate == (squared distance under 1e-10). Unity's
		/// Vector2.Equals compares x and y exactly, as Vector3.Equals below does.
		/// </summary>
		public override bool Equals(object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public float this[int i]
		{
			get { return i == 0 ? x : i == 1 ? y : z; }
			set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
		}
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Normalize() { this = normalized; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && x == ((Vector3)o).x && y == ((Vector3)o).y && z == ((Vector3)o).z; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin(h);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
		}
		// Unity applies z, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		}
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			float yaw = Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg;
			float pitch = -Mathf.Asin(Mathf.Clamp(f.y, -1f, 1f)) * Mathf.Rad2Deg;
			return Euler(pitch, yaw, 0f);
		}
		public Vector3 eulerAngles
		{
			get
			{
				float sx = 2f * (w * x - y * z);
				float ex = Math.Abs(sx) >= 1f ? 90f * Math.Sign(sx) : (float)Math.Asin(sx) * Mathf.Rad2Deg;
				float ey = (float)Math.Atan2(2f * (w * y + x * z), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
				float ez = (float)Math.Atan2(2f * (w * z + x * y), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				return new Vector3(Mathf.Repeat(ex, 360f), Mathf.Repeat(ey, 360f), Mathf.Repeat(ez, 360f));
			}
			set { this = Euler(value); }
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Matrix4x4
	{
		readonly Vector3 p, s;
		readonly Quaternion r;
		internal Matrix4x4(Transform t) { p = t.position; r = t.rotation; s = t.lossyScale; }
		public Vector3 MultiplyPoint3x4(Vector3 v) { return p + r * Vector3.Scale(s, v); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
		public static Color operator *(Color a, Color b) { return new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a); }
		public static Color operator *(Color a, float d) { return new Color(a.r * d, a.g * d, a.b * d, a.a * d); }
		public static Color operator +(Color a, Color b) { return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a); }
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		public override bool Equals(object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)(Mathf.Clamp01(c.r) * 255), (byte)(Mathf.Clamp01(c.g) * 255), (byte)(Mathf.Clamp01(c.b) * 255), (byte)(Mathf.Clamp01(c.a) * 255));
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public bool Contains(Vector3 p) { return Contains(new Vector2(p.x, p.y)); }
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		// Cubic Hermite between the two keys around t, clamped outside them.
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
			int i = 0;
			while (t > keys[i + 1].time) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, u = (t - a.time) / dt, u2 = u * u, u3 = u2 * u;
			return (2 * u3 - 3 * u2 + 1) * a.value + (u3 - 2 * u2 + u) * dt * a.outTangent
				+ (-2 * u3 + 3 * u2) * b.value + (u3 - u2) * dt * b.inTangent;
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		public static implicit operator int(LayerMask m) { return m.value; }
		public static int NameToLayer(string layerName)
		{
			int i = names.IndexOf(layerName);
			// A name not in the list is appended and given the next index, so the first new name
			// gets 6. Unity returns -1 for a layer that is not defined.
			if (i < 0) { names.Add(layerName); i = names.Count - 1; }
			return i;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int i) { return Math.Abs(i); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Exp(float power) { return (float)Math.Exp(power); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 here, and again by Engine.Reset, so every run draws the same numbers.
		/// Unity seeds its generator differently on each start.
		/// </summary>
		internal static System.Random rng = new System.Random(0);
		/// <summary>
		/// NextDouble stays below 1, so value is never 1 and the float Range never returns max.
		/// Unity includes both ends in Random.value and in Random.Range(float, float).
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	// ---------------------------------------------------------------- time, input, screen, application

	public static class Time
	{
		/// <summary>
		/// Each Frame adds a fixed 0.02 s times timeScale to time and sets deltaTime to that step.
		/// Unity measures the real time between frames, so its deltaTime varies.
		/// </summary>
		internal static float now, real, delta = Engine.step;
		public static float time { get { return now; } }
		public static float deltaTime { get { return delta; } }
		/// <summary>
		/// Advances by exactly 0.02 s per Frame, whatever the wall clock does. Unity reports the
		/// real seconds since the start.
		/// </summary>
		public static float realtimeSinceStartup { get { return real; } }
		public static float timeScale = 1f;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		internal static readonly List<Touch> touches = new List<Touch>();
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		/// <summary>
		/// Only Engine.Tap sets this. A finger put down or moved with Engine.Finger leaves it where
		/// it was, while Unity on a phone moves the mouse position along with the touch.
		/// </summary>
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Count > 0; }
		public static bool GetKeyDown(KeyCode key) { return false; }  // a phone has no keyboard
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 960 by 640 that scripts can overwrite. Unity reports the device's real screen
		/// size through read-only properties.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public static class Application
	{
		internal static string level = string.Empty;
		internal static AsyncOperation loading;
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return loading != null; } }
		public static void LoadLevel(string name) { loading = new AsyncOperation(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return loading = new AsyncOperation(name); }
		/// <summary>
		/// Only logs the address. Unity hands it to the system, which opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only stops Engine.Run. It sends no OnApplicationQuit and does not save PlayerPrefs
		/// (Engine.Quit does both), while quitting in Unity does both.
		/// </summary>
		public static void Quit() { Engine.quit = true; }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		internal readonly string level;
		internal AsyncOperation(string level) { this.level = level; }
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	// PlayerPrefs: kept in memory, written on Save and on quit to a file in the folder named by PLAYERPREFS_DIR
	// (default: the working folder), one "key<TAB>type<TAB>value" line per entry.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		internal static string Folder { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Directory.GetCurrentDirectory(); } }
		static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.prefs"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] f = line.Split('\t');
						if (f.Length < 3) continue;
						string v = Unescape(f[2]);
						values[Unescape(f[0])] = f[1] == "i" ? int.Parse(v) : f[1] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
					}
				return values;
			}
		}
		internal static void Forget() { values = null; }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, string.Empty); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Folder);
			File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
				+ Escape(p.Value is float ? ((float)p.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString()))
				.ToArray());
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}

	// Resources: text assets are files under the game's Resources folders (copied beside the program);
	// anything else that is not there is a blank placeholder named after the asset.
	public static class Resources
	{
		static readonly string[] textEndings = { ".txt", ".xml", ".bytes", ".json", ".plist", "" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(TextAsset))
				foreach (string root in Engine.resourceRoots)
					foreach (string ending in textEndings)
					{
						string file = Path.Combine(root, path + ending);
						if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = name };
					}
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(Object) || typeof(GameObject) == type) return Engine.Prefab(name);
			return Engine.Blank(type, name);
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null) { isDone = true, progress = 1f }; }
	}

	// WWW: file:// reads the file, http:// asks the server; either way the answer is in by the next frame.
	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		internal Task task;
		byte[] data;
		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		/// <summary>
		/// Only 0 or 1 here. Unity's progress climbs through the values in between while the body
		/// downloads.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			if (url.StartsWith("file://"))
			{
				string file = Uri.UnescapeDataString(url.Substring(7));
				if (File.Exists(file)) data = File.ReadAllBytes(file);
				else error = "Couldn't open file " + file;
				isDone = true;
				return;
			}
			task = Fetch(postData, headers);
			Engine.downloads.Add(this);
		}

		async Task Fetch(byte[] postData, Hashtable headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (DictionaryEntry h in headers)
							request.Content.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString());
				}
				HttpResponseMessage response = await http.SendAsync(request).ConfigureAwait(false);
				data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message;
			}
		}
		internal void Finish() { isDone = true; }

		public string text { get { return data == null ? string.Empty : Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public AssetBundle assetBundle { get { return data == null || error != null ? null : new AssetBundle(url.Substring(url.LastIndexOf('/') + 1), data); } }
		/// <summary>
		/// Does nothing, and the next Frame still waits for the task. Unity's Dispose aborts a
		/// download that is still running.
		/// </summary>
		public void Dispose() { }
	}


	// ---------------------------------------------------------------- assets (blank: nothing is drawn or played)

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return Encoding.UTF8.GetString(data); } }
		public byte[] bytes { get { return data; } }
	}
	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture
	{
	}
	public class AudioClip : Object { public float length = 1f; }
	public class Font : Object
	{
		public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
	}
	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader here. Unity returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Shader shader;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? string.Empty : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; mainTexture = source.mainTexture; name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		/// <summary>
		/// Answers from the colors set on this material plus _Color and _MainTex, whatever the
		/// shader is. Unity asks the shader for its properties.
		/// </summary>
		public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex"; }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
	}
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int vertexCount { get { return vertices.Length; } }
	}
	// A bundle's bytes are UTF-8 text, one asset a line: "name", or "name=text" for a text asset holding
	// that text (a bundle inside a pack). Its assets load as blank placeholders named after the asset.
	public class AssetBundle : Object
	{
		readonly List<KeyValuePair<string, string>> assets = new List<KeyValuePair<string, string>>();

		internal AssetBundle(string name, byte[] bytes)
		{
			this.name = name;
			foreach (string line in Encoding.UTF8.GetString(bytes).Split('\n'))
			{
				string l = line.Trim('\r');
				if (l.Length == 0) continue;
				int eq = l.IndexOf('=');
				assets.Add(eq < 0 ? new KeyValuePair<string, string>(l, string.Empty) : new KeyValuePair<string, string>(l.Substring(0, eq), l.Substring(eq + 1)));
			}
		}
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(string.Empty, binary); }

		public Object mainAsset { get { return assets.Count == 0 ? null : Load(assets[0].Key); } }
		public bool Contains(string name) { return assets.Any(a => a.Key == name); }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			if (destroyed || !Contains(name)) return null;
			if (type == typeof(TextAsset)) return new TextAsset(Encoding.UTF8.GetBytes(assets.First(a => a.Key == name).Value)) { name = name };
			return type == typeof(Object) || type == typeof(GameObject) ? Engine.Prefab(name) : Engine.Blank(type, name);
		}
		/// <summary>
		/// With no type given, only text assets are loaded here. Unity's LoadAll() returns every
		/// asset in the bundle.
		/// </summary>
		public Object[] LoadAll() { return LoadAll(typeof(TextAsset)); }
		public Object[] LoadAll(Type type) { return assets.Select(a => Load(a.Key, type)).Where(o => o != null).ToArray(); }
		/// <summary>
		/// The argument is ignored: objects already loaded from the bundle stay alive. Unity's
		/// Unload(true) destroys them as well.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	// ---------------------------------------------------------------- plain holders: rendering, audio, physics, particles

	public class Renderer : Component
	{
		Material[] mats = { new Material((Shader)null) };
		public bool enabled = true;
		/// <summary>
		/// material and sharedMaterial hand out the same object here. In Unity, reading material
		/// gives the renderer its own copy, so changing it leaves other renderers that share the
		/// material untouched.
		/// </summary>
		public Material material { get { return mats[0]; } set { mats[0] = value; } }
		public Material sharedMaterial { get { return mats[0]; } set { mats[0] = value; } }
		public Material[] materials { get { return mats; } set { mats = value; } }
		/// <summary>
		/// A box of no size at the object's position. Unity's bounds enclose the mesh as drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f, orthographicSize = 1f, fieldOfView = 60f;
		/// <summary>
		/// Every mapping here is orthographic and fieldOfView is never read. With orthographicSize
		/// 1 on 960 by 640, the view is 2 high and 3 wide, so pixel (960, 640, 0) maps to local
		/// (1.5, 1, 0). A Unity camera in perspective mode, the default, spreads its rays out from
		/// the eye instead.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), transform.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
			return transform.TransformPoint(new Vector3((p.x - 0.5f) * w, (p.y - 0.5f) * h, p.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformPoint(p);
			float h = orthographicSize * 2f, w = h * Screen.width / Screen.height;
			return new Vector3(l.x / w + 0.5f, l.y / h + 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
	public class AudioListener : Behaviour { public static float volume = 1f; }
	public class Light : Behaviour { public float intensity = 1f, range = 10f; public Color color = Color.white; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, time;
		/// <summary>
		/// playOnAwake is never read, so a source starts only on Play. Unity's default is true, and
		/// such a source starts its clip when it awakes.
		/// </summary>
		public bool loop, playOnAwake;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; time = 0f; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0f; }
		void Update()
		{
			if (!isPlaying) return;
			// This clock follows scaled game time, so at timeScale 0 a clip never ends. Unity's
			// audio keeps playing in real time whatever the time scale.
			time += Time.deltaTime;
			if (time >= clip.length) { if (loop) time = 0f; else Stop(); }
		}
	}
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		// the world box around the collider (its shape's local box, scaled; turning is not counted)
		public Bounds bounds { get { return new Bounds(transform.TransformPoint(Box().center), Vector3.Scale(transform.lossyScale, Box().size)); } }
		internal virtual Bounds Box() { return new Bounds(Vector3.zero, Vector3.zero); }
		/// <summary>
		/// Never reports a hit here. Unity tests the ray against the collider's shape.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
	}
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; internal override Bounds Box() { return new Bounds(center, size); } }
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		internal override Bounds Box() { return new Bounds(Vector3.zero, new Vector3(radius * 2f, height, radius * 2f)); }
		/// <summary>
		/// Moves by the full motion and reports no contact. Unity's controller stops or slides
		/// against colliders in its way and sets the flags to say where it touched.
		/// </summary>
		public CollisionFlags Move(Vector3 motion) { transform.position = transform.position + motion; return CollisionFlags.None; }
	}
	public struct Particle
	{
		public Vector3 position;
		public float size, rotation;
		public Color color;
	}
	public class ParticleEmitter : Component
	{
		public Particle[] particles = new Particle[0];
		public int particleCount { get { return particles.Length; } }
		/// <summary>
		/// New particles sit at the emitter's position with size 1 and never move, fade or expire.
		/// Unity's emitter moves and ages its particles and removes them when their energy runs
		/// out.
		/// </summary>
		public void Emit(int count) { particles = particles.Concat(Enumerable.Repeat(new Particle { position = transform.position, size = 1f }, count)).ToArray(); }
	}
	public class ParticleSystem : Component
	{
		/// <summary>
		/// playOnAwake is not acted on, so isPlaying stays false until Play is called. Unity starts
		/// a system that is set to play on awake.
		/// </summary>
		public bool loop = true, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public static class RenderSettings { public static Color fogColor; public static bool fog; }
	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text = string.Empty;
		public Font font;
		public Material material;
		/// <summary>
		/// Takes the position as a fraction of the screen and each character as 8 by 16 pixels.
		/// "Hi" at (0.5, 0.5) gives the rect (480, 320, 16, 16). Unity measures the rendered text
		/// with its font.
		/// </summary>
		public Rect GetScreenRect() { return new Rect(transform.position.x * Screen.width, transform.position.y * Screen.height, text.Length * 8f, 16f); }
	}
	public sealed class GUILayoutOption { }
	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
		public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		/// <summary>
		/// Nothing is drawn, so Button never reports a click, and TextField and Toggle give back
		/// what they were given. In Unity these change when the player uses them.
		/// </summary>
		public static bool Button(string text, params GUILayoutOption[] options) { return false; }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static string TextField(string text, params GUILayoutOption[] options) { return text; }
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }
	}

	// ---------------------------------------------------------------- animation: clips run on game time and fire their events

	public class AnimationEvent
	{
		public string functionName = string.Empty, stringParameter = string.Empty;
		public int intParameter;
		public float floatParameter, time;
		public Object objectReferenceParameter;
	}
	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		public float length = 1f;
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}
	public class AnimationState
	{
		internal AnimationClip clipRef;
		internal bool playing;
		public string name;
		public float speed = 1f, weight, time;
		public bool enabled;
		public AnimationClip clip { get { return clipRef; } }
		public float length { get { return clipRef.length; } }
	}
	// Clips asked for by name are blank clips of one second; playing runs them on game time and sends their events.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s))
				{
					s = new AnimationState { name = name, clipRef = new AnimationClip { name = name }, weight = 1f };
					states[name] = s;
				}
				return s;
			}
		}
		public AnimationClip GetClip(string name) { return this[name].clipRef; }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s; return states.TryGetValue(name, out s) && s.playing; }
		public bool Play() { return Play(clip != null ? clip.name : states.Keys.FirstOrDefault() ?? string.Empty); }
		/// <summary>
		/// A name with no clip plays here as a blank one-second clip, and Play returns true. Unity
		/// returns false when there is no such clip.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState other in states.Values) other.playing = false;
			AnimationState s = this[name];
			s.playing = true; s.enabled = true; s.time = 0f;
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// fadeLength is ignored: the clip starts at once and the others stop at once. Unity blends
		/// between them over that time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s; if (states.TryGetValue(name, out s)) { s.playing = false; s.time = 0f; } }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }

		// As Unity does, a receiver whose function takes an AnimationEvent gets the event itself.
		bool TakesEvent(string functionName)
		{
			foreach (Component c in owner.components)
				foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == functionName && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(AnimationEvent)) return true;
			return false;
		}

		void Update()
		{
			foreach (AnimationState s in states.Values.ToArray())
			{
				if (!s.playing) continue;
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				// An event is sent when before <= event time < new time. Its argument is the event
				// itself if a receiver takes one; otherwise a non-empty stringParameter, else
				// objectReferenceParameter, else intParameter. So floatParameter is never
				// delivered, while Unity passes whichever parameter the receiving function's type
				// asks for.
				foreach (AnimationEvent e in s.clipRef.events.ToArray())
					if (e.time >= before && e.time < s.time)
						owner.SendMessage(e.functionName, TakesEvent(e.functionName) ? e : (object)e.stringParameter != null && e.stringParameter.Length > 0 ? e.stringParameter
							: e.objectReferenceParameter != null ? e.objectReferenceParameter : (object)e.intParameter, SendMessageOptions.DontRequireReceiver);
				if (s.time < s.length) continue;
				s.playing = false;
			}
		}
	}

	// ---------------------------------------------------------------- Android bridge (no Java here: the calls go to
	// the stand-in of the named Java class, a class of the same full name in stubs/AndroidPlugins.cs)

	public class AndroidJavaObject : IDisposable
	{
		/// <summary>
		/// The arguments are ignored and no object is made. Call and CallStatic alike run a public
		/// static method of the C# class with this name, while Unity builds a Java object from the
		/// arguments and Call runs an instance method on it.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			java = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (java == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
		public readonly string className;
		readonly Type java;
		object Invoke(string methodName, object[] args)
		{
			// Methods are found by name alone, so a class with two public static methods of that
			// name throws AmbiguousMatchException here. Unity picks the Java overload by the types
			// of the arguments.
			MethodInfo m = java.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			return m.Invoke(null, args);
		}
		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return (ReturnType)Invoke(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return (ReturnType)Invoke(methodName, args); }
		public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)java.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
	public static class AndroidJNI { public static int AttachCurrentThread() { return 0; } }

	// ================================================================ the host's side

	// What the start (player/) and the tests use to drive the engine: the scene table, the prefab table,
	// the frame loop and the state it keeps. Not part of Unity's API.
	public static class Engine
	{
		public const float step = 0.02f;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		// prefab name (or "prefix*") → its objects: "path:Class,Class" lines, "" path = the root, a leading "!" = inactive.
		public static readonly Dictionary<string, string[]> prefabs = new Dictionary<string, string[]>();
		// what the editor baked into a prefab (fields its editor scripts set), run on the template once it is made
		public static readonly Dictionary<string, Action<GameObject>> prefabSetup = new Dictionary<string, Action<GameObject>>();
		// game classes that a placeholder's unset public fields of that type get as a blank child
		public static readonly HashSet<string> blankFieldClasses = new HashSet<string>();
		public static readonly List<string> resourceRoots = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };
		public static bool quit;
		internal static int frame;
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal static readonly List<WWW> downloads = new List<WWW>();
		internal static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<float, Object>> doomed = new List<KeyValuePair<float, Object>>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly List<string[]> sentByNative = new List<string[]>();

		public static IEnumerable<GameObject> Objects { get { return live.Where(g => !g.destroyed); } }
		public static string Scene { get { return Application.level; } }

		// Forget everything: objects, time, input, saved preferences in memory, coroutines.
		public static void Reset()
		{
			foreach (GameObject go in live.ToArray()) go.destroyed = true;
			live.Clear(); routines.Clear(); doomed.Clear(); toStart.Clear(); downloads.Clear(); touching.Clear(); sentByNative.Clear();
			Input.touches.Clear();
			Time.now = Time.real = 0f; Time.timeScale = 1f; frame = 0; quit = false;
			Application.level = string.Empty; Application.loading = null;
			Random.rng = new System.Random(0);
			PlayerPrefs.Forget();
		}

		public static void LoadScene(string name) { Application.LoadLevel(name); EndOfFrame(); }

		public static void Frame()
		{
			// Each pending download is waited for here, so a slow server stalls the frame for up
			// to the 15 s timeout. Unity's WWW downloads in the background across frames.
			foreach (WWW w in downloads.ToArray()) { w.task.Wait(); w.Finish(); }
			downloads.Clear();
			frame++;
			Time.delta = step * Time.timeScale;
			Time.now += Time.delta;
			Time.real += step;
			foreach (Behaviour b in toStart.ToArray())
			{
				if (b.destroyed || !b.isEnabled || !b.owner.activeInHierarchy) continue;
				toStart.Remove(b);
				b.started = true;
				Call(b, "Start", null);
			}
			foreach (string[] m in sentByNative.ToArray())
			{
				sentByNative.Remove(m);
				GameObject go = GameObject.Find(m[0]);
				if (go != null) go.SendMessage(m[1], m[2], SendMessageOptions.DontRequireReceiver);
				else Debug.LogWarning("UnitySendMessage: GameObject " + m[0] + " not found");
			}
			Triggers();
			Each("Update");
			foreach (Routine r in routines.ToArray()) if (routines.Contains(r)) r.Step(false);
			Each("LateUpdate");
			EndOfFrame();
			Input.touches.RemoveAll(t => t.fingerId == 0);
			for (int i = 0; i < Input.touches.Count; i++) { Touch t = Input.touches[i]; t.phase = TouchPhase.Stationary; Input.touches[i] = t; }
		}

		// The physics step's trigger messages: a moving collider (a CharacterController) and an
		// enabled trigger collider whose boxes overlap each get OnTriggerEnter(the other) when they come to, then
		// OnTriggerStay each step, and OnTriggerExit when they part; sent to every script of both objects.
		static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>>();
		static void Triggers()
		{
			List<Collider> all = live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			foreach (Collider m in all.Where(c => c is CharacterController).ToArray())
				foreach (Collider t in all.Where(c => c.isTrigger && c != m).ToArray())
				{
					Bounds a = m.bounds, b = t.bounds;
					if (Mathf.Abs(a.center.x - b.center.x) <= a.extents.x + b.extents.x && Mathf.Abs(a.center.y - b.center.y) <= a.extents.y + b.extents.y
						&& Mathf.Abs(a.center.z - b.center.z) <= a.extents.z + b.extents.z) now.Add(new KeyValuePair<Collider, Collider>(m, t));
				}
			foreach (KeyValuePair<Collider, Collider> p in touching.Where(p => !now.Contains(p) && !p.Key.destroyed && !p.Value.destroyed).ToArray())
				SendTrigger(p, "OnTriggerExit");
			foreach (KeyValuePair<Collider, Collider> p in now) if (!p.Key.destroyed && !p.Value.destroyed) SendTrigger(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			touching = now;
		}

		static void SendTrigger(KeyValuePair<Collider, Collider> p, string message)
		{
			foreach (Component c in p.Key.owner.components.OfType<MonoBehaviour>().ToArray()) Call(c, message, p.Value);
			foreach (Component c in p.Value.owner.components.OfType<MonoBehaviour>().ToArray()) Call(c, message, p.Key);
		}

		public static void Run(float seconds)
		{
			for (int n = Mathf.CeilToInt(seconds / step); n > 0 && !quit; n--) Frame();
		}

		// The phone's native side (a Java plugin) calling the game: UnitySendMessage(object, method, message), delivered
		// on the next frame, after that frame's Start calls.
		public static void UnitySendMessage(string objectName, string method, string message) { sentByNative.Add(new[] { objectName, method, message }); }

		public static void Quit()
		{
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) Call(c, "OnApplicationQuit", null);
			PlayerPrefs.Save();
			quit = true;
		}

		public static void Pause(bool paused)
		{
			foreach (GameObject go in Objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && go.activeInHierarchy) Call(c, "OnApplicationPause", paused);
		}

		// A finger that touches the middle of the screen for the next frame.
		public static void Tap()
		{
			Input.touches.Add(new Touch { fingerId = 0, phase = TouchPhase.Began, position = new Vector2(Screen.width / 2, Screen.height / 2), tapCount = 1 });
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}

		// A finger held on the screen at a pixel (0 0 bottom left), moved there when it is down already; null lifts it.
		public static void Finger(Vector2? at)
		{
			int i = Input.touches.FindIndex(t => t.fingerId == 1);
			if (i >= 0) Input.touches.RemoveAt(i);
			if (at.HasValue) Input.touches.Add(new Touch { fingerId = 1, phase = i >= 0 ? TouchPhase.Moved : TouchPhase.Began, position = at.Value, tapCount = 1 });
		}

		public static string PathOf(GameObject go)
		{
			return go.transform.parentT == null ? go.name : PathOf(go.transform.parentT.gameObject) + "/" + go.name;
		}

		static void Each(string message)
		{
			foreach (GameObject go in live.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.started && b.isEnabled && !b.destroyed && go.activeInHierarchy) Call(b, message, null);
				}
			}
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<float, Object> d in doomed.ToArray())
				if (d.Key <= Time.now) { doomed.Remove(d); DestroyNow(d.Value); }
			AsyncOperation op = Application.loading;
			if (op == null) return;
			if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
			Application.loading = null;
			foreach (GameObject go in live.ToArray())
				if (go.transform.parentT == null && !go.keep && !go.destroyed) DestroyNow(go);
			Application.level = op.level;
			Action build;
			if (scenes.TryGetValue(op.level, out build)) build();
			else Debug.LogError("Level '" + op.level + "' couldn't be loaded because it is not in the scene table");
			op.progress = 1f;
			op.isDone = true;
		}

		internal static void Later(float time, Object obj) { doomed.Add(new KeyValuePair<float, Object>(time, obj)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'"); return; }
			if (go != null)
			{
				if (go.activeInHierarchy) Activate(go, false);
				foreach (GameObject g in Tree(go, true).Reverse().ToArray())
				{
					foreach (Component k in g.components) Gone(k);
					g.destroyed = true;
					live.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
				return;
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enableSent && c.owner.activeInHierarchy) SendEnable(b, false);
			Gone(c);
			c.owner.components.Remove(c);
		}

		static void Gone(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b != null && b.awoken && !b.destroyed) Call(b, "OnDestroy", null);
			c.destroyed = true;
			routines.RemoveAll(r => r.owner == c);
			toStart.Remove(b);
		}

		internal static IEnumerable<GameObject> Tree(GameObject go, bool includeInactive)
		{
			if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) yield break;
			yield return go;
			foreach (Transform t in go.transform.children.ToArray())
				foreach (GameObject g in Tree(t.owner, includeInactive)) yield return g;
		}

		// The subtree's active-in-hierarchy state changed: Awake on first activation, then OnEnable / OnDisable.
		internal static void Activate(GameObject go, bool on)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (on)
				{
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
					if (b.isEnabled && !b.destroyed && go.activeInHierarchy) SendEnable(b, true);
				}
				else
				{
					if (b.enableSent) SendEnable(b, false);
					routines.RemoveAll(r => r.owner == b);
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.owner.active) Activate(t.owner, on);
		}

		internal static void SendEnable(Behaviour b, bool on)
		{
			if (b.enableSent == on) return;
			b.enableSent = on;
			if (on && !b.started && !toStart.Contains(b)) toStart.Add(b);
			Call(b, on ? "OnEnable" : "OnDisable", null);
		}

		internal static Component Add(GameObject go, Type type)
		{
			if (type == null) return null;
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = go;
			Serialized(c, 0);
			go.components.Add(c);
			if (go.activeInHierarchy && c is Behaviour)
			{
				Behaviour b = (Behaviour)c;
				b.awoken = true;
				Call(b, "Awake", null);
				if (b.isEnabled && !b.destroyed) SendEnable(b, true);
			}
			return c;
		}

		// As Unity's loader does: public (and [SerializeField]) strings are "", arrays empty, lists and
		// serializable classes made, never null.
		static void Serialized(object o, int depth)
		{
			foreach (FieldInfo f in Fields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(o, string.Empty);
				else if (t.IsArray && t.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
				else if (depth < 3 && t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
					&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object v = Activator.CreateInstance(t);
					Serialized(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		static IEnumerable<FieldInfo> Fields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						yield return f;
		}

		// ---- messages, found by name with reflection, public or not, as Unity does

		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		internal static bool Call(Component target, string name, object arg)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null; t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
				methods[key] = found = list.ToArray();
			}
			if (found.Length == 0) return false;
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == 1 && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0)
				?? found.FirstOrDefault(m => m.GetParameters().Length == 1);
			if (method == null) return false;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { arg ?? (method.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(method.GetParameters()[0].ParameterType) : null) };
			object result;
			try { result = method.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + name + ")\n" + e.InnerException.StackTrace);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			if (routine != null && target is MonoBehaviour) StartRoutine((MonoBehaviour)target, routine);
			return true;
		}

		// ---- coroutines

		internal sealed class Routine
		{
			internal MonoBehaviour owner;
			internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			internal readonly Coroutine handle = new Coroutine();
			object waitFor;
			float until;
			int frame;

			internal void Step(bool first)
			{
				if (!first && !Ready()) return;
				while (stack.Count > 0)
				{
					bool more;
					try { more = stack.Peek().MoveNext(); }
					catch (Exception e)
					{
						Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + owner.GetType().Name + ")\n" + e.StackTrace);
						stack.Clear();
						break;
					}
					if (!more) { stack.Pop(); continue; }
					object y = stack.Peek().Current;
					IEnumerator nested = y as IEnumerator;
					if (nested != null) { stack.Push(nested); continue; }
					waitFor = y;
					frame = Engine.frame;
					WaitForSeconds w = y as WaitForSeconds;
					if (w != null) until = Time.now + w.seconds;
					return;
				}
				handle.done = true;
				routines.Remove(this);
			}

			bool Ready()
			{
				if (waitFor is WaitForSeconds) return Time.now >= until;
				if (waitFor is WWW) return ((WWW)waitFor).isDone;
				if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
				if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
				return Engine.frame > frame;
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner };
			r.stack.Push(routine);
			routines.Add(r);
			r.Step(true);
			return r.handle;
		}

		// ---- instantiation and placeholders

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Any other object becomes a shallow memberwise copy. It keeps the original's instance
			// id and shares its reference fields (a Material's color table, for one), while Unity
			// gives the copy an id and data of its own.
			if (source == null) return (Object)original.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values.ToArray())
			{
				Component c = o as Component;
				if (c == null || c is Transform) continue;
				if (c.GetType().Assembly != typeof(Engine).Assembly) Fresh(c, map);
				foreach (FieldInfo f in AllFields(c.GetType()))
				{
					Object v = f.GetValue(c) as Object;
					Object mapped;
					if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
				}
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (GameObject g in Tree(copy, true)) live.Add(g);
			if (copy.activeInHierarchy) Activate(copy, true);
			Component origComp = original as Component;
			return origComp != null ? map[origComp] : copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true) { active = source.active, tag = source.tag, layer = source.layer };
			copy.asset = false;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition; ct.localRotation = st.localRotation; ct.localScale = st.localScale;
			if (parent != null) { ct.parentT = parent; parent.children.Add(ct); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				// A memberwise copy, so the copied component keeps its source's instance id and
				// hash code. Unity gives every instantiated component an id of its own.
				Component k = (Component)c.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				k.owner = copy;
				Behaviour b = k as Behaviour;
				if (b != null) { b.awoken = b.started = b.enableSent = false; }
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in st.children.ToArray()) CopyTree(child.owner, ct, map);
			return copy;
		}

		// As Instantiate does for a script: its fields that are not serialized hold what its constructor gives them;
		// the serialized ones are the copy's own (arrays, lists, serializable objects), references into the prefab
		// going to the copy's objects.
		static void Fresh(Component c, Dictionary<Object, Object> map)
		{
			object fresh = Activator.CreateInstance(c.GetType());
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Kept(f.FieldType);
					f.SetValue(c, serialized ? Copied(f.GetValue(c), map, 0) : f.GetValue(fresh));
				}
		}

		static bool Kept(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Kept(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Kept(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType
				|| t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object Copied(object v, Dictionary<Object, Object> map, int depth)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v == null || v is string || v.GetType().IsValueType || depth > 7) return v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Copied(a.GetValue(i), map, depth + 1), i);
				return a;
			}
			if (v is IList)
			{
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Copied(e, map, depth + 1));
				return l;
			}
			object k = v.GetType().GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			foreach (FieldInfo f in Fields(k.GetType()))
				if (Kept(f.FieldType)) f.SetValue(k, Copied(f.GetValue(k), map, depth + 1));
			return k;
		}

		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
		}

		// A component class by its name (an engine class by its name alone too, e.g. "Animation").
		public static Type FindType(string className)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(className, false) ?? a.GetType("UnityEngine." + className, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// A missing prefab: a template (not in the scene) named after the asset, carrying the component its name
		// names or the objects the prefab table gives, with a blank child for each unset widget field.
		public static GameObject Prefab(string name)
		{
			GameObject root = new GameObject(name, true);
			string[] spec;
			if (!prefabs.TryGetValue(name, out spec))
			{
				string key = prefabs.Keys.Where(k => k.EndsWith("*") && name.StartsWith(k.TrimEnd('*'))).OrderBy(k => -k.Length).FirstOrDefault();
				spec = key != null ? prefabs[key] : FindType(name) != null ? new[] { ":" + name } : new string[0];
			}
			foreach (string entry in spec)
			{
				string line = entry.Trim();
				bool inactive = line.StartsWith("!");
				if (inactive) line = line.Substring(1);
				int colon = line.IndexOf(':');
				string path = colon < 0 ? line : line.Substring(0, colon);
				GameObject go = root;
				if (path.Length > 0)
					foreach (string part in path.Split('/'))
					{
						Transform t = go.transform.children.FirstOrDefault(c => c.name == part);
						if (t == null)
						{
							GameObject child = new GameObject(part, true);
							child.transform.parentT = go.transform;
							go.transform.children.Add(child.transform);
							t = child.transform;
						}
						go = t.owner;
					}
				if (inactive) go.active = false;
				if (colon >= 0)
					foreach (string cls in line.Substring(colon + 1).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
					{
						Type type = FindType(cls);
						if (type == null) Debug.LogWarning("prefab " + name + ": no class " + cls);
						else if (go.GetComponent(type) == null) AddBlank(go, type);
					}
			}
			Action<GameObject> setup;
			if (prefabSetup.TryGetValue(name, out setup)) setup(root);
			foreach (GameObject go in Tree(root, true).ToArray())
				foreach (Component c in go.components.ToArray()) BlankFields(c, 0);
			return root;
		}

		static Component AddBlank(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = go;
			Serialized(c, 0);
			go.components.Add(c);
			return c;
		}

		// Links each unset public field of a game component of a widget, Transform or GameObject type (not hidden from the inspector) to
		// the object of its prefab named after it (a blank child when the prefab table gave none); an array field to
		// its objects "<field>#<i>". Unset art is blank.
		static void BlankFields(Component c, int depth)
		{
			if (depth > 2 || c.GetType().Assembly == typeof(Engine).Assembly) return;
			foreach (FieldInfo f in Fields(c.GetType()))
			{
				Type t = f.FieldType;
				if (f.IsDefined(typeof(HideInInspector), false)) continue;
				if (t.IsArray && t.GetArrayRank() == 1)
				{
					Array a = (Array)f.GetValue(c);
					Type e = t.GetElementType();
					if (a == null || !typeof(Object).IsAssignableFrom(e)) continue;
					int n = a.Length;
					while (n == 0 && Tree(c.owner, true).Any(g => g.name == f.Name + "#" + a.Length)) a = Array.CreateInstance(e, a.Length + 1);
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) as Object == null) a.SetValue(Linked(c, f.Name + "#" + i, e, depth), i);
					f.SetValue(c, a);
					continue;
				}
				if (f.GetValue(c) as Object != null) continue;
				if (typeof(Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) f.SetValue(c, Blank(t, f.Name));
				else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(c, Linked(c, f.Name, t, depth));
			}
		}

		static Object Linked(Component c, string name, Type t, int depth)
		{
			if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)) return Blank(t, name);
			GameObject child = Tree(c.owner, true).Skip(1).FirstOrDefault(g => g.name == name);
			bool blank = t == typeof(GameObject) || t == typeof(Transform)
				|| !t.IsAbstract && (t.Assembly == typeof(Engine).Assembly || blankFieldClasses.Contains(t.Name));
			if (child == null)
			{
				if (!blank) return null;
				child = new GameObject(name, true);
				child.transform.parentT = c.owner.transform;
				c.owner.transform.children.Add(child.transform);
			}
			if (t == typeof(GameObject)) return child;
			if (t == typeof(Transform)) return child.transform;
			Component k = child.GetComponent(t);
			if (k == null && !t.IsAbstract) k = AddBlank(child, t);
			if (k != null) BlankFields(k, depth + 1);
			return k;
		}

		// Missing art: a blank object of the asked type, named after the asset.
		public static Object Blank(Type type, string name)
		{
			if (type == null || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
	}
}
