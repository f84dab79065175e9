// Stand-in for the Unity engine (UnityEngine.dll), a whole engine that these machines lack and that is not
// rebuilt: only the members that the game's scripts call, with a plain frame (Awake, Start, Update,
// coroutines, a box-collider physics step, deferred Destroy, scene loading) that EngineHost runs for the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("example")]
[assembly: InternalsVisibleTo("tests")]

namespace UnityEngine {

public class Object {
	static int lastId;
	internal readonly int id = ++lastId;
	string objectName = "";
	internal bool destroyed;
	public virtual string name { get { return objectName; } set { objectName = value; } }
	/// <summary>
	/// Unlike Unity, == and != are not overloaded here, so a destroyed object still compares
	/// unequal to null; only this bool test treats it as gone.
	/// </summary>
	public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
	public static void Destroy(Object obj) { Destroy(obj, 0); }
	public static void Destroy(Object obj, float delay) { EngineHost.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	public string tag = "Untagged";
	public int layer;
	public GameObject(string name) { this.name = name; Add(typeof(Transform), false); EngineHost.objects.Add(this); }
	public GameObject gameObject { get { return this; } }
	public Transform transform { get { return (Transform)components[0]; } }
	public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
	public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
	public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
	public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
	public GUIText guiText { get { return GetComponent(typeof(GUIText)) as GUIText; } }
	public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
	public Component AddComponent(Type type) { return Add(type, true); }
	public Component AddComponent(string className) { return AddComponent(typeof(GameObject).Assembly.GetType(className)); }
	internal Component Add(Type type, bool awake) {
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		if (awake) EngineHost.Created(c);
		return c;
	}
	public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
	public void SendMessage(string methodName) { foreach (var c in components.ToArray()) EngineHost.Call(c, methodName); }
	public static GameObject Find(string name) { return EngineHost.objects.FirstOrDefault(o => o.name == name); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.objects.Where(o => o.tag == tag).ToArray(); }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public Collider collider { get { return gameObject.collider; } }
	public Animation animation { get { return gameObject.animation; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public GUIText guiText { get { return gameObject.guiText; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	// Called on a copy made by Instantiate once its fields are copied, for parts it must not share.
	internal virtual void OnCloned() { }
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour {
	public void StartCoroutine(IEnumerator routine) { EngineHost.StartRoutine(this, routine); }
	public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)EngineHost.Call(this, methodName)); }
	public void StartCoroutine(string methodName, object value) { StartCoroutine((IEnumerator)EngineHost.Call(this, methodName, value)); }
}

public class Transform : Component {
	internal Vector3 localPosition;
	internal Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Vector3 position {
		// Position adds the parent's position to localPosition and ignores the parent's rotation
		// and scale, whereas Unity applies the parent's whole transform.
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 kept = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			position = kept;
		}
	}
	/// <summary>
	/// Only a direct child with exactly that name is found; Unity's Transform.Find also takes paths
	/// through several levels.
	/// </summary>
	public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
	public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Math.Clamp(t, 0, 1); return a + (b - a) * t; }
	public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	// Unity's order: about z, then x, then y.
	public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
	static Quaternion Axis(float degrees, float ax, float ay, float az) {
		float s = (float)Math.Sin(degrees * Math.PI / 360);
		return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
	}
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sin(float f) { return (float)Math.Sin(f); }
}

public static class Random {
	/// <summary>
	/// Seeded with 0, and reseeded by LoadFirst, so every run gives the same numbers; Unity seeds
	/// its generator differently each run.
	/// </summary>
	internal static System.Random generator = new System.Random(0);
	public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	public static float Range(float min, float max) { return min + (max - min) * (float)(generator.Next(1000001) / 1000000.0); }
}

public static class Time {
	public static float deltaTime, time, timeScale = 1;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public Vector2 position { get; set; }
	public TouchPhase phase { get; set; }
}

public static class Input {
	public static bool GetKey(string name) { return EngineHost.keys.Contains(name); }
	// True only in the first frame that the key is held.
	public static bool GetKeyDown(string name) { return EngineHost.pressed.Contains(name); }
	public static int touchCount { get { return EngineHost.touches.Length; } }
	public static Touch GetTouch(int index) { return EngineHost.touches[index]; }
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live only in memory and LoadFirst clears them; Unity's PlayerPrefs are saved and
	/// survive between runs.
	/// </summary>
	internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
	public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
	public static void SetInt(string key, int value) { values[key] = value; }
	public static string GetString(string key) { object v; return values.TryGetValue(key, out v) ? v as string ?? "" : ""; }
	public static void SetString(string key, string value) { values[key] = value; }
}

public static class Application {
	public static void LoadLevel(string name) { EngineHost.levelToLoad = name; }
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	internal static readonly HashSet<long> ignoredPairs = new HashSet<long>();
	internal static readonly HashSet<long> ignoredLayers = new HashSet<long>();
	public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) {
		if (ignore) ignoredPairs.Add(Pair(a.id, b.id)); else ignoredPairs.Remove(Pair(a.id, b.id));
	}
	public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
		if (ignore) ignoredLayers.Add(Pair(layer1, layer2)); else ignoredLayers.Remove(Pair(layer1, layer2));
	}
	internal static long Pair(int a, int b) { return ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b); }
	internal static bool Ignored(Collider a, Collider b) {
		return ignoredPairs.Contains(Pair(a.id, b.id)) || ignoredLayers.Contains(Pair(a.gameObject.layer, b.gameObject.layer));
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float mass = 1;
	public bool useGravity = true;
	public void AddForce(Vector3 force) { velocity = velocity + force * (0.02f / mass); }
	internal override void OnCloned() { velocity = Vector3.zero; }
}

public class Collider : Component { }

public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Collision {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
}

public enum PlayMode { StopSameLayer, StopAll }

public class AnimationState {
	public float speed = 1;
	public static implicit operator bool(AnimationState state) { return state != null; }
}

public class Animation : Behaviour, IEnumerable {
	internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	internal string playing;
	public AnimationState this[string clipName] { get { AnimationState s; return states.TryGetValue(clipName, out s) ? s : null; } }
	/// <summary>
	/// Play only records the clip name; no clip advances over time, unlike Unity.
	/// </summary>
	public bool Play(string clipName, PlayMode mode) { if (!states.ContainsKey(clipName)) return false; playing = clipName; return true; }
	public void Stop() { playing = null; }
	public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }
	internal override void OnCloned() { states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed }); }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour {
	/// <summary>
	/// Plays nothing, unlike Unity.
	/// </summary>
	public void Play() { }
}

public class GUITexture : Behaviour {
	internal Rect screenRect;
	public Rect GetScreenRect() { return screenRect; }
}

public class GUIText : Behaviour {
	public string text = "";
}

public class Light : Behaviour {
	public float range = 1;
}

public class Camera : Behaviour {
	public float fieldOfView = 60;
}

public class Texture : Object { }
public class Texture2D : Texture { }

public class Material : Object {
	public Texture mainTexture;
}

public class Renderer : Component {
	public Material material = new Material();
	internal override void OnCloned() { material = new Material { name = material.name, mainTexture = material.mainTexture }; }
}

public class SkinnedMeshRenderer : Renderer { }

public static class Resources {
	/// <summary>
	/// Always returns a new Texture2D named after the path, whatever type is asked for and whether
	/// or not an asset exists there; Unity returns null when nothing is found.
	/// </summary>
	public static Object Load(string path, Type systemTypeInstance) { return new Texture2D { name = path }; }
}

public class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

// A real HTTP GET through .NET's HttpClient, which honours http_proxy; it is done when the WWW is made.
public class WWW {
	public string text = "";
	public string error;
	public WWW(string url) {
		try {
			using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
				text = client.GetStringAsync(url).GetAwaiter().GetResult();
		} catch (Exception e) {
			error = e.Message;
		}
	}
}

// What the host calls: registering scenes, loading the first one, running a frame, keys, touches and
// mouse presses. One frame is 1/30 s of game time times Time.timeScale.
public static class EngineHost {
	class Routine { public MonoBehaviour owner; public IEnumerator steps; public float resumeAt; }

	internal static readonly List<GameObject> objects = new List<GameObject>();
	internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
	internal static readonly HashSet<string> keys = new HashSet<string>(), pressed = new HashSet<string>();
	internal static Touch[] touches = new Touch[0];
	internal static string levelToLoad;
	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
	static readonly List<Component> notStarted = new List<Component>();
	static readonly List<Routine> routines = new List<Routine>();
	static HashSet<long> touching = new HashSet<long>();
	static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

	public static string scene { get; private set; }
	public static IEnumerable<GameObject> Objects { get { return objects; } }

	public static void RegisterScene(string name, Action build) { scenes[name] = build; }

	// Starts the game afresh in this scene: prefs, time, keys and physics rules are reset.
	public static void LoadFirst(string name) {
		PlayerPrefs.values.Clear();
		Physics.ignoredLayers.Clear();
		keys.Clear();
		pressed.Clear();
		touches = new Touch[0];
		Random.generator = new System.Random(0);
		Time.time = 0;
		Time.timeScale = 1;
		Load(name);
	}

	public static void Key(string name, bool down) {
		if (!down) keys.Remove(name);
		else if (keys.Add(name)) pressed.Add(name);
	}
	public static void Touches(params Touch[] current) { touches = current; }
	public static void MouseDown(GameObject target) { if (target) target.SendMessage("OnMouseDown"); }
	public static void MouseUp(GameObject target) { if (target) target.SendMessage("OnMouseUp"); }

	/// <summary>
	/// Unlike Unity, which steps physics and sends collision messages before Update at a fixed
	/// rate, this frame runs Start, then Update, then coroutines, then one physics step, then due
	/// destroys and a pending scene load.
	/// </summary>
	public static void Frame() {
		Time.deltaTime = Time.timeScale / 30f;
		Time.time += Time.deltaTime;
		foreach (var c in notStarted.ToArray()) {
			notStarted.Remove(c);
			if (!Alive(c)) continue;
			var started = Call(c, "Start") as IEnumerator;
			if (started != null) StartRoutine((MonoBehaviour)c, started);
		}
		foreach (var c in objects.SelectMany(o => o.components).Where(c => c is Behaviour && !notStarted.Contains(c)).ToArray())
			if (Alive(c)) Call(c, "Update");
		pressed.Clear();
		foreach (var r in routines.ToArray())
			if (!Alive(r.owner)) routines.Remove(r);
			else if (Time.time >= r.resumeAt) Step(r);
		StepPhysics();
		foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray()) {
			destroys.Remove(d);
			Remove(d.Key);
		}
		if (levelToLoad != null) Load(levelToLoad);
	}

	/// <summary>
	/// Bodies only move: no contacts are resolved, so colliding boxes pass through each other,
	/// unlike Unity; only box colliders are tested, without rotation or scale, and only
	/// OnCollisionEnter is sent, never Stay or Exit.
	/// </summary>
	static void StepPhysics() {
		foreach (var body in objects.Select(o => o.rigidbody).Where(b => b != null).ToArray()) {
			if (body.useGravity) body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
			body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
		}
		// World boxes (position + center, size), swept in order of their left edge.
		var boxes = objects.SelectMany(o => o.components).OfType<BoxCollider>().Where(b => !b.destroyed)
			.Select(b => new { collider = b, at = b.transform.position + b.center, moving = b.rigidbody != null })
			.OrderBy(b => b.at.x - b.collider.size.x / 2).ToArray();
		var now = new HashSet<long>();
		for (int i = 0; i < boxes.Length; i++) {
			var a = boxes[i];
			for (int j = i + 1; j < boxes.Length && (boxes[j].at.x - boxes[j].collider.size.x / 2) < a.at.x + a.collider.size.x / 2; j++) {
				var b = boxes[j];
				if ((!a.moving && !b.moving) || Math.Abs(a.at.y - b.at.y) * 2 >= a.collider.size.y + b.collider.size.y
					|| Math.Abs(a.at.z - b.at.z) * 2 >= a.collider.size.z + b.collider.size.z || Physics.Ignored(a.collider, b.collider)) continue;
				long pair = Physics.Pair(a.collider.id, b.collider.id);
				now.Add(pair);
				if (touching.Contains(pair)) continue;
				Collide(a.collider.gameObject, new Collision { gameObject = b.collider.gameObject });
				Collide(b.collider.gameObject, new Collision { gameObject = a.collider.gameObject });
			}
		}
		touching = now;
	}

	static void Collide(GameObject target, Collision collision) {
		foreach (var c in target.components.ToArray()) Call(c, "OnCollisionEnter", collision);
	}

	static bool Alive(Component c) { return c && c.gameObject; }

	internal static void Created(Component c) {
		Call(c, "Awake");
		notStarted.Add(c);
	}

	internal static object Call(Component target, string methodName, params object[] args) {
		var key = Tuple.Create(target.GetType(), methodName);
		MethodInfo method;
		if (!methods.TryGetValue(key, out method))
			methods[key] = method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
		try {
			return method == null ? null : method.Invoke(target, args);
		} catch (TargetInvocationException e) {
			// A script's exception leaves Frame and stops the rest of it, where Unity logs the
			// exception and goes on with the frame.
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			return null;
		}
	}

	internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps) {
		var r = new Routine { owner = owner, steps = steps };
		routines.Add(r);
		Step(r);
	}

	static void Step(Routine r) {
		if (!r.steps.MoveNext()) { routines.Remove(r); return; }
		var wait = r.steps.Current as WaitForSeconds;
		r.resumeAt = wait == null ? Time.time : Time.time + wait.seconds;
	}

	static void Remove(Object target) {
		var go = target as GameObject;
		var c = target as Component;
		if (go != null) {
			foreach (var child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.transform.parent = null;
			objects.Remove(go);
			foreach (var part in go.components) part.destroyed = true;
		} else if (c != null) {
			c.gameObject.components.Remove(c);
		}
		target.destroyed = true;
	}

	static void Load(string name) {
		levelToLoad = null;
		foreach (var o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
		objects.Clear();
		destroys.Clear();
		notStarted.Clear();
		routines.Clear();
		touching.Clear();
		Physics.ignoredPairs.Clear();
		scene = name;
		Action build;
		if (scenes.TryGetValue(name, out build)) build();
	}

	// Copies an object with its components' fields and its children; references to the original's own
	// parts point at the copy's.
	internal static Object Clone(Object original, Vector3 position, Quaternion rotation) {
		var source = original as GameObject ?? ((Component)original).gameObject;
		var copies = new Dictionary<Object, Object>();
		GameObject copy = CopyTree(source, null, copies);
		copy.name = source.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray()) {
			// Every instance field is copied by value or reference, private ones too, so an array
			// or list is shared with the original; Unity's Instantiate copies serialized fields
			// only and duplicates arrays and lists.
			for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(pair.Key);
					Object own;
					if (value is Object && copies.TryGetValue((Object)value, out own)) value = own;
					f.SetValue(pair.Value, value);
				}
			((Component)pair.Value).OnCloned();
		}
		foreach (var c in copies.Values.OfType<Component>().Where(c => !(c is Transform)).ToArray()) Created(c);
		return copies[original];
	}

	static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
		var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
		copies[source] = copy;
		copies[source.transform] = copy.transform;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.rotation = source.transform.rotation;
		copy.transform.localScale = source.transform.localScale;
		if (parent != null) { copy.transform.parentTransform = parent; parent.children.Add(copy.transform); }
		foreach (var c in source.components.Skip(1)) copies[c] = copy.Add(c.GetType(), false);
		foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, copies);
		return copy;
	}
}
}
