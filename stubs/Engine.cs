// Stand-in for the Unity engine (UnityEngine): objects, components, messages and the frame loop
// that the host (example/) drives. Plain behaviour only: no rendering, no sound device.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Clone(original, null); }
		/// <summary>
		/// The rotation argument is ignored here, unlike Unity, which applies it to the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position); }

		static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = source.Copy(map, null);
			foreach (Object o in map.Values)
				if (o is Component) ((Component)o).Remap(map);
			clone.name = source.name + "(Clone)";
			if (position.HasValue) clone.transform.position = position.Value;
			return original is Component ? map[original] : clone;
		}

		public static void Destroy(Object o)
		{
			if (o != null) Player.doomed.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component ? ((Component)o).gameObject : (GameObject)o;
			go.kept = true;
		}

		internal virtual void Kill() { destroyed = true; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true, kept;
		internal List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") {}

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Player.scene.Add(this);
		}

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) b.bornFrame = Player.frame;
			return c;
		}

		public T AddComponent<T>() where T : Component, new() { return Attach(new T()); }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag here; Unity also sends OnEnable or OnDisable to the object's scripts.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public Transform transform { get { return (Transform)components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GameObject gameObject { get { return this; } }

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.FindAll(c => c is T).ConvertAll(c => (T)c).ToArray();
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public void SendMessage(string methodName) { Send(methodName, null, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

		void Send(string methodName, object value, bool hasValue)
		{
			if (destroyed) return;
			if (!Player.Call(this, methodName, value, hasValue))
				Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Player.scene.Find(g => g.tag == tag && !g.destroyed && g.activeInHierarchy);
		}

		internal GameObject Copy(Dictionary<Object, Object> map, Transform parent)
		{
			var go = new GameObject(name);
			go.tag = tag;
			go.layer = layer;
			go.active = active;
			go.components.Clear();
			map[this] = go;
			foreach (Component c in components)
				map[c] = go.Attach(c.Copy());
			go.transform.SetParent(parent, false);
			foreach (Transform child in transform.children) child.gameObject.Copy(map, go.transform);
			return go;
		}

		internal override void Kill()
		{
			base.Kill();
			Player.scene.Remove(this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		internal virtual Component Copy() { return (Component)MemberwiseClone(); }

		// Points every reference that led inside the original at the clone's own part.
		internal void Remap(Dictionary<Object, Object> map)
		{
			for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(this);
					if (v is Object && map.ContainsKey((Object)v)) f.SetValue(this, map[(Object)v]);
					else if (v is Object[] && Array.Exists((Object[])v, e => e != null && map.ContainsKey(e)))
					{
						var a = (Object[])((Object[])v).Clone();
						for (int i = 0; i < a.Length; i++) if (a[i] != null && map.ContainsKey(a[i])) a[i] = map[a[i]];
						f.SetValue(this, a);
					}
				}
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal int bornFrame;
		internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		internal override Component Copy()
		{
			var c = (MonoBehaviour)base.Copy();
			c.started = false;
			c.invokes = new List<KeyValuePair<string, float>>();
			return c;
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		internal override Component Copy()
		{
			var c = (Transform)base.Copy();
			c.parentTransform = null;
			c.children = new List<Transform>();
			return c;
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool keepWorld)
		{
			Vector3 world = position, scale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (!keepWorld) return;
			localScale = Vector3.Scale(scale, Inverse(p == null ? Vector3.one : p.lossyScale));
			position = world;
		}

		static Vector3 Inverse(Vector3 s)
		{
			return new Vector3(s.x == 0 ? 1 : 1 / s.x, s.y == 0 ? 1 : 1 / s.y, s.z == 0 ? 1 : 1 / s.z);
		}

		public Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		/// <summary>
		/// The parent's rotation is not applied to position here, unlike Unity.
		/// </summary>
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Scale(value - parent.position, Inverse(parent.lossyScale)); }
		}

		public void Rotate(Vector3 eulerAngles) { localEulerAngles += eulerAngles; }
	}

	// The host's side of the engine: level builders, the frame loop and the one pointer.
	public static class Player
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static int frame;
		static int levelToLoad = -1;
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static GameObject pressed;

		public static void Reset()
		{
			scene.Clear();
			doomed.Clear();
			touching.Clear();
			levelToLoad = -1;
			pressed = null;
			Time.timeScale = 1;
			Time.time = Time.timeSinceLevelLoad = 0;
			Input.Clear();
			Input.held = false;
			UnityEngine.Advertisements.Advertisement.ready = false;
			GooglePlayBilling.paid = false;
		}

		public static IEnumerable<GameObject> Objects() { return scene.ToArray(); }

		// A prefab: a template outside the scene, neither updated nor found by tag.
		public static void Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
		}

		public static void Load(int level)
		{
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.kept) go.Kill();
			Application.loadedLevel = level;
			Time.timeSinceLevelLoad = 0;
			levels[level]();
		}

		internal static void LoadAtEndOfFrame(int level) { levelToLoad = level; }

		// Presses the pointer on an object, at its place on the screen.
		public static void Press(GameObject go)
		{
			Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
			Input.down = Input.held = true;
			pressed = go;
		}

		public static void Move(Vector3 delta)
		{
			Input.mousePosition += delta;
			Input.moved = true;
		}

		public static void Release() { Input.up = true; Input.held = false; }

		public static void Frame(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			List<MonoBehaviour> all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.started && b.bornFrame < frame && Live(b)) { b.started = true; Call(b, "Start", null, false); }
			Physics();
			if (Input.down && pressed != null) Call(pressed, "OnMouseDown", null, false);
			if (Input.up && pressed != null)
			{
				Call(pressed, "OnMouseUp", null, false);
				// Sent whether or not the pointer is still over the object, unlike Unity, which
				// sends it only on release over the collider that was pressed.
				Call(pressed, "OnMouseUpAsButton", null, false);
			}
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) Call(b, "Update", null, false);
			foreach (MonoBehaviour b in Behaviours())
			{
				var due = b.invokes.FindAll(i => i.Value <= Time.time);
				b.invokes.RemoveAll(i => i.Value <= Time.time);
				foreach (var i in due) if (!b.destroyed) Call(b, i.Key, null, false);
			}
			foreach (Object o in doomed.ToArray()) if (!o.destroyed) o.Kill();
			doomed.Clear();
			if (Input.up) pressed = null;
			Input.Clear();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				Load(level);
			}
		}

		static bool Live(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour) all.Add((MonoBehaviour)c);
			return all;
		}

		// Plain 2D physics: bodies move by their velocity; boxes that start to overlap both get OnTriggerEnter2D.
		static void Physics()
		{
			var boxes = new List<BoxCollider2D>();
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				// Bodies move only by their set velocity here, with no gravity, unlike Unity's
				// default Rigidbody2D.
				if (body != null) go.transform.position += (Vector3)body.velocity * Time.deltaTime;
				foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>()) if (box.enabled) boxes.Add(box);
			}
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			foreach (BoxCollider2D a in boxes)
				foreach (BoxCollider2D b in boxes)
				{
					if (a == b || a.gameObject == b.gameObject || a.rigidbody2D == null && b.rigidbody2D == null) continue;
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					// Sent for any overlapping pair, trigger or not, and there is never an
					// OnTriggerExit2D. Unity sends trigger messages only when a collider is a
					// trigger.
					if (!touching.Contains((a, b))) Call(a.gameObject, "OnTriggerEnter2D", b, true);
				}
			touching = now;
		}

		// Calls a method of any visibility on every script of the object; true when one received it.
		internal static bool Call(GameObject go, string name, object value, bool hasValue)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !go.destroyed && Call((MonoBehaviour)c, name, value, hasValue)) received = true;
			return received;
		}

		static bool Call(MonoBehaviour b, string name, object value, bool hasValue)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length <= 1) { m = candidate; break; }
				methods[key] = m;
			}
			if (m == null) return false;
			m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { hasValue ? value : null });
			return true;
		}
	}
}
