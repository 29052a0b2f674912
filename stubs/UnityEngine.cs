// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members that the game's
// scripts call, plus Engine, the host's part (the scenes it can load and the frame it runs).
// No physics simulation and no drawing: the host moves what falls and sends the collision messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	// as in Unity, a destroyed object counts as null
	public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
	public static bool operator == (Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
	public static bool operator != (Object a, Object b) { return !(a == b); }
	public override bool Equals (object o) { return ReferenceEquals(this, o); }
	public override int GetHashCode () { return base.GetHashCode(); }

	public static Object Instantiate (Object original) {
		GameObject source = (GameObject)original;
		GameObject copy = new GameObject(source.name + "(Clone)");
		copy.active = false;
		copy.tag = source.tag;
		copy.transform.position = source.transform.position;
		copy.transform.localScale = source.transform.localScale;
		foreach (Component c in source.components) {
			Component clone = (Component)c.MemberwiseClone();
			clone.gameObject = copy;
			clone.awake = clone.started = false;
			copy.components.Add(clone);
		}
		copy.SetActive(true);
		return copy;
	}

	public static void Destroy (GameObject obj) {
		obj.SetActive(false);
		obj.destroyed = true;
		foreach (Component c in obj.components) c.destroyed = true;
		GameObject.scene.Remove(obj);
	}

	public static void DontDestroyOnLoad (Object target) {
		(target as GameObject ?? ((Component)target).gameObject).kept = true;
	}
}

public class GameObject : Object {
	internal static List<GameObject> scene = new List<GameObject>();
	internal List<Component> components = new List<Component>();
	internal bool active = true, kept;
	public string tag = "Untagged";
	public Transform transform = new Transform();

	public GameObject (string name) {
		this.name = name;
		transform.gameObject = this;
		scene.Add(this);
	}

	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public Collider collider { get { return GetComponent<Collider>(); } }

	// Awake and OnEnable run at once on an active object: make it inactive first to set fields before them
	public T AddComponent<T> () where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		if (active) wake(c);
		return c;
	}

	public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

	public void SetActive (bool value) {
		if (active == value) return;
		active = value;
		foreach (Component c in components.ToArray()) {
			if (active != value) break;
			if (value) wake(c);
			else c.Call("OnDisable", null);
		}
	}

	void wake (Component c) {
		if (!c.awake) {
			c.awake = true;
			c.Call("Awake", null);
		}
		if (active) c.Call("OnEnable", null);
	}

	public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		bool received = false;
		foreach (Component c in components.ToArray()) received |= c.Call(methodName, value);
		if (!received && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
	}

	public static GameObject Find (string name) { return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
}

public class Component : Object {
	public GameObject gameObject;
	internal bool awake, started;

	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	public Collider collider { get { return gameObject.collider; } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

	// calls a script's message by its name, as the engine does
	internal bool Call (string method, object value) {
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) return false;
		m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new object[] { value }, null);
		return true;
	}
}

public class MonoBehaviour : Component {
	public static void print (object message) { Console.WriteLine(message); }
	public void StartCoroutine (IEnumerator routine) { Engine.Resume(this, routine); }
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds (float seconds) { this.seconds = seconds; }
}

// position = parent.position + parent.localScale * localPosition; rotation is kept but not applied
public class Transform : Component {
	Transform parentTransform;
	public Vector3 localPosition, eulerAngles;
	public Vector3 localScale = new Vector3(1, 1, 1);

	public Transform parent {
		get { return parentTransform; }
		set { Vector3 p = position; parentTransform = value; position = p; }
	}

	public Vector3 position {
		get {
			if (parent == null) return localPosition;
			Vector3 p = parent.position, s = parent.localScale;
			return new Vector3(p.x + s.x * localPosition.x, p.y + s.y * localPosition.y, p.z + s.z * localPosition.z);
		}
		set {
			if (parent == null) { localPosition = value; return; }
			Vector3 p = parent.position, s = parent.localScale;
			localPosition = new Vector3((value.x - p.x) / s.x, (value.y - p.y) / s.y, (value.z - p.z) / s.z);
		}
	}
}

public struct Vector3 {
	public float x, y, z;
	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
}

public struct Color {
	public float r, g, b, a;
	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf {
	public static float Sqrt (float f) { return (float)Math.Sqrt(f); }
}

public static class Time {
	public static float time { get; internal set; }
}

public class Sprite : Object {}
public class AudioClip : Object { public float length; }
public class PhysicMaterial : Object { public float dynamicFriction, staticFriction; }
public class Collision {}
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
[Flags] public enum RigidbodyConstraints { FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32 }

public class SpriteRenderer : Component {
	public Sprite sprite;
	public Color color = new Color(1, 1, 1, 1);
	public int sortingOrder, sortingLayerID;
}

public class Rigidbody : Component {
	public bool isKinematic, useGravity = true;
	public RigidbodyConstraints constraints;
	// no simulation: the force moves nothing
	public void AddForce (Vector3 force) {}
}

public class Collider : Component {
	public bool enabled = true;
	public PhysicMaterial material;
}

public class BoxCollider : Collider {
	public Vector3 size = new Vector3(1, 1, 1);
}

// plays nothing aloud: it prints what it plays, a line each
public class AudioSource : Component {
	public AudioClip clip;
	public bool loop;
	public bool isPlaying { get; private set; }

	public void Play () {
		isPlaying = true;
		Console.WriteLine("Music: " + clip.name);
	}

	public void Stop () { isPlaying = false; }

	public void PlayOneShot (AudioClip shot) {
		if (shot) Console.WriteLine("Sound: " + shot.name);
	}
}

// the screen is the world's x-y plane: a screen point is the world point, and a ray runs along z
public class Camera : Component {
	public static Camera main { get { return GameObject.scene.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
	public Vector3 ScreenToWorldPoint (Vector3 position) { return position; }
	public Vector3 WorldToScreenPoint (Vector3 position) { return position; }
	public Ray ScreenPointToRay (Vector3 position) { return new Ray { origin = position }; }
}

public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Collider collider; }

public static class Physics {
	// the nearest (smallest z) enabled box collider of an active object whose x-y box holds the ray
	public static bool Raycast (Ray ray, out RaycastHit hit) {
		hit = new RaycastHit();
		foreach (GameObject o in GameObject.scene) {
			BoxCollider box = o.GetComponent<BoxCollider>();
			if (box == null || !box.enabled || !o.activeInHierarchy) continue;
			Vector3 p = o.transform.position, s = o.transform.localScale;
			if (Math.Abs(ray.origin.x - p.x) <= box.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= box.size.y * s.y / 2
			    && (hit.collider == null || p.z < hit.collider.transform.position.z)) hit.collider = box;
		}
		return hit.collider != null;
	}
}

public static class Input {
	public static Vector3 mousePosition;
	// the host sets the button each frame; Engine.Step remembers it for the next frame
	public static bool mouseHeld;
	internal static bool wasHeld;
	public static bool GetMouseButton (int button) { return mouseHeld; }
	public static bool GetMouseButtonDown (int button) { return mouseHeld && !wasHeld; }
	public static bool GetMouseButtonUp (int button) { return !mouseHeld && wasHeld; }
}

// kept in PlayerPrefs.txt in the working folder, read back at the next start
public static class PlayerPrefs {
	const string file = "PlayerPrefs.txt";
	static Dictionary<string, int> prefs = File.Exists(file)
		? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
		: new Dictionary<string, int>();

	public static bool HasKey (string key) { return prefs.ContainsKey(key); }
	public static int GetInt (string key, int defaultValue = 0) { return prefs.GetValueOrDefault(key, defaultValue); }
	public static void SetInt (string key, int value) { prefs[key] = value; }
	public static void DeleteAll () { prefs.Clear(); }
	public static void Save () { File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }
}

public static class Application {
	public static string loadedLevelName { get; private set; }

	// destroys every object not kept, then builds the scene that the host has for the name
	public static void LoadLevel (string name) {
		foreach (GameObject o in GameObject.scene.ToArray()) {
			if (!o.kept) Object.Destroy(o);
		}
		loadedLevelName = name;
		Console.WriteLine("Loaded level " + name);
		Action build;
		if (Engine.Scenes.TryGetValue(name, out build)) build();
	}
}

// The host's part: the scenes it can build, and the frame it runs
public static class Engine {
	public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
	static List<(MonoBehaviour owner, IEnumerator body, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

	// runs a coroutine to its next yield
	internal static void Resume (MonoBehaviour owner, IEnumerator body) {
		if (!body.MoveNext()) return;
		WaitForSeconds wait = body.Current as WaitForSeconds;
		routines.Add((owner, body, Time.time + (wait == null ? 0 : wait.seconds)));
	}

	// one frame: Start where due, FixedUpdate, Update, then the coroutines whose wait is over
	public static void Step () {
		Time.time += 0.02f;
		MonoBehaviour[] scripts = GameObject.scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
		foreach (MonoBehaviour s in scripts) {
			if (running(s) && !s.started) {
				s.started = true;
				s.Call("Start", null);
			}
		}
		foreach (MonoBehaviour s in scripts) if (running(s)) s.Call("FixedUpdate", null);
		foreach (MonoBehaviour s in scripts) if (running(s)) s.Call("Update", null);
		foreach (var r in routines.ToArray()) {
			if (!running(r.owner)) routines.Remove(r);
			else if (r.due <= Time.time) {
				routines.Remove(r);
				Resume(r.owner, r.body);
			}
		}
		Input.wasHeld = Input.mouseHeld;
	}

	static bool running (MonoBehaviour s) { return s && s.gameObject.activeInHierarchy; }
}

}
