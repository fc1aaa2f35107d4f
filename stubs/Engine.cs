// Stand-in for the engine's object model and frame loop: objects, components, the hierarchy,
// MonoBehaviour messages, coroutines, Instantiate and Destroy. It runs the scripts the way the
// engine does, frame by frame, and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string object_name = "";
		public virtual string name { get { return object_name; } set { object_name = value; } }

		// A destroyed object compares equal to null, as in the engine.
		static bool Is_Null(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Is_Null(a) && Is_Null(b) || ReferenceEquals(a, b) && !Is_Null(a); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// The scripts instantiate GameObjects only.
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		/// <summary>
		/// The rotation argument is dropped here, while Unity applies it to the clone.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position);
		}

		// Takes effect at the end of the frame, or t seconds of game time later.
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj == null) return;
			Engine.timed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		/// <summary>
		/// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() returns an empty
		/// array here, while Unity returns the active GameObjects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		[SerializeField] internal bool active = true;
		internal bool asset;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		internal GameObject() { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		internal bool live { get { return !asset && !destroyed; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent_t == null || transform.parent_t.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			List<GameObject> before = Engine.Subtree(this).Where(o => o.activeInHierarchy).ToList();
			active = value;
			if (!value)
				foreach (GameObject o in before) Engine.Went_Inactive(o);
			else
				Engine.Wake(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			if (c is Transform replacement)
			{
				// A RectTransform takes the place of the plain Transform.
				Transform old = transform;
				replacement.Take_Place(old);
				components[components.IndexOf(old)] = replacement;
				replacement.owner = this;
				old.destroyed = true;
				transform = replacement;
				return c;
			}
			Attach(c);
			if ((c is TextMesh || c is ParticleSystem) && GetComponent<Renderer>() == null) Attach(new Renderer());
			if (c is MonoBehaviour b && live && !Engine.building && activeInHierarchy)
			{
				b.awoken = true;
				b.Call("Awake");
				b.Enabled();
			}
			return c;
		}

		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage(string method_name) { Send(method_name, null, false); }
		public void SendMessage(string method_name, object value) { Send(method_name, value, true); }

		// As the engine does, a message that no component receives, or that lacks the parameter its
		// method takes, logs an error line.
		void Send(string method_name, object value, bool has_value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= b.Call(method_name, value, true, has_value);
			if (!received) Console.Error.WriteLine("error: SendMessage " + method_name + " has no receiver!");
		}

		// Active scene objects only.
		public static GameObject Find(string name)
		{
			// A name with slashes is matched as one whole name here, while Unity reads it as a
			// path, so Find("A/B") finds child B of A only there.
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that no object carries gives an empty array here, while Unity throws a
			// UnityException if the tag is not defined at all.
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public void SendMessage(string method_name) { owner.SendMessage(method_name); }
		public void SendMessage(string method_name, object value) { owner.SendMessage(method_name, value); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool is_enabled = true;
		public bool enabled
		{
			get { return is_enabled; }
			set
			{
				if (value == is_enabled) return;
				is_enabled = value;
				if (owner == null || !owner.live || !owner.activeInHierarchy) return;
				if (value) Enabled(); else Disabled();
			}
		}
		internal virtual void Enabled() { }
		// On disable, on deactivation of the object and on destroy.
		internal virtual void Disabled() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Method(Type type, string method_name)
		{
			string key = type.FullName + "." + method_name;
			if (!methods.TryGetValue(key, out MethodInfo found))
			{
				for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == method_name);
				methods[key] = found;
			}
			return found;
		}

		// Calls a message by name, public or not; an exception is printed and the frame goes on.
		// Tells whether this behaviour has the method.
		internal bool Call(string method_name, object value = null, bool start_coroutines = false, bool has_value = true)
		{
			MethodInfo m = Method(GetType(), method_name);
			if (m == null) return false;
			if (!has_value && m.GetParameters().Length > 0)
			{
				Console.Error.WriteLine("error: " + GetType().Name + "." + method_name + " takes a parameter and was called without one");
				return true;
			}
			object result;
			try
			{
				result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
				return true;
			}
			if (start_coroutines && result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}

		internal override void Enabled() { Call("OnEnable"); }
		internal override void Disabled() { Call("OnDisable"); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start_Coroutine(this, routine, null); }

		public Coroutine StartCoroutine(string method_name, object value = null)
		{
			// A name with no matching method leaves m null, and the next line throws
			// NullReferenceException; Unity logs an error and starts nothing.
			MethodInfo m = Method(GetType(), method_name);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return Engine.Start_Coroutine(this, (IEnumerator)m.Invoke(this, args), method_name);
		}

		// Stops every coroutine started under that name.
		public void StopCoroutine(string method_name)
		{
			foreach (Coroutine c in Engine.coroutines)
				if (c.owner == this && c.name == method_name) c.done = true;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal double wake;
		internal int frame;
		internal WWW www;
		internal Coroutine inner;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] Vector3 local_position;
		[SerializeField] Vector3 local_scale = Vector3.one;
		[SerializeField] float angle;
		internal Transform parent_t;
		internal List<Transform> children = new List<Transform>();

		internal void Take_Place(Transform old)
		{
			local_position = old.local_position;
			local_scale = old.local_scale;
			parent_t = old.parent_t;
			children = old.children;
			foreach (Transform child in children) child.parent_t = this;
			if (parent_t != null) parent_t.children[parent_t.children.IndexOf(old)] = this;
		}

		public Vector3 localPosition { get { return local_position; } set { local_position = value; } }
		public Vector3 localScale { get { return local_scale; } set { local_scale = value; } }
		public Vector3 lossyScale { get { return parent_t == null ? local_scale : Vector3.Scale(parent_t.lossyScale, local_scale); } }

		// World position from the parents' positions and scales (rotation is not modelled).
		public Vector3 position
		{
			get { return parent_t == null ? local_position : parent_t.position + Vector3.Scale(parent_t.lossyScale, local_position); }
			set { local_position = parent_t == null ? value : Divide(value - parent_t.position, parent_t.lossyScale); }
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z); }

		// Setting the parent keeps the world position and scale, as the engine does.
		public Transform parent
		{
			get { return parent_t; }
			set
			{
				Vector3 world = position, scale = lossyScale;
				if (parent_t != null) parent_t.children.Remove(this);
				parent_t = value;
				if (value != null) value.children.Add(this);
				position = world;
				local_scale = value == null ? scale : Divide(scale, value.lossyScale);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetSiblingIndex(int index)
		{
			if (parent_t == null) return;
			List<Transform> list = parent_t.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// relativeTo is ignored and the move always follows world axes, while in Unity Space.Self
		/// moves along the transform's rotated axes.
		/// </summary>
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// Only axis.z * angle is kept, in a field nothing reads, so positions and children never
		/// rotate here, unlike in Unity.
		/// </summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { this.angle += axis.z * angle; }
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// These are plain fields with no link to localPosition or position, while in Unity setting
		/// anchoredPosition moves the rectangle and sizeDelta resizes it.
		/// </summary>
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	// The frame loop and the scene; host/ and tests drive it.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, double>> timed = new List<KeyValuePair<Object, double>>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		internal static bool building;
		public static int frame;

		// Clears the world, runs build with every message held, then wakes the scene as a scene
		// load does. Static fields of the scripts start fresh, as on a new launch.
		public static void Load_Scene(Action build)
		{
			objects.Clear();
			coroutines.Clear();
			timed.Clear();
			touching.Clear();
			frame = 0;
			Time.Reset();
			Input.Set_Mouse(Vector3.zero, false);
			Stand_Ins.Reset();
			// Unity keeps static fields across a scene load, but here each non-const, non-readonly
			// static field of every MonoBehaviour subclass goes back to zero or null, initializer
			// or not, so static int lives = 3 reads 0.
			foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(Engine).Assembly).SelectMany(Types))
				if (t.IsSubclassOf(typeof(MonoBehaviour)))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject o in objects.ToList())
				if (o.transform.parent_t == null) Wake(o);
			// The load's own frame, at time 0, runs Start only.
			Start_Pass();
		}

		static IEnumerable<Type> Types(Assembly a)
		{
			try { return a.GetTypes(); }
			catch (ReflectionTypeLoadException) { return new Type[0]; }
		}

		// Marks an object and its children as an asset: out of the scene until instantiated.
		public static void Make_Prefab(GameObject go)
		{
			foreach (GameObject o in Subtree(go))
			{
				o.asset = true;
				objects.Remove(o);
			}
		}

		internal static IEnumerable<GameObject> Subtree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject o in Subtree(child.gameObject)) yield return o;
		}

		// Awake once, then OnEnable, for each script of the active part of the hierarchy.
		internal static void Wake(GameObject root)
		{
			if (building || !root.live) return;
			foreach (GameObject o in Subtree(root).ToList())
			{
				if (!o.activeInHierarchy) continue;
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				{
					if (!b.awoken)
					{
						b.awoken = true;
						b.Call("Awake");
					}
					if (b.enabled) b.Enabled();
				}
			}
		}

		internal static void Went_Inactive(GameObject o)
		{
			coroutines.RemoveAll(c => c.owner.owner == o);
			if (!o.live) return;
			foreach (Behaviour b in o.components.OfType<Behaviour>().ToList())
				if (b.enabled && (!(b is MonoBehaviour m) || m.awoken)) b.Disabled();
		}

		internal static GameObject Clone(GameObject source, Vector3? position = null)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy_Tree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) Copy_Fields(pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.localPosition = position.Value;
			Wake(copy);
			return copy;
		}

		static GameObject Copy_Tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject { name = source.name, tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
				if (made is Transform t) copy.transform = t;
			}
			copy.transform.parent_t = parent;
			if (parent != null) parent.children.Add(copy.transform);
			objects.Add(copy);
			foreach (Transform child in source.transform.children)
				Copy_Tree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Copies the fields the engine serializes, pointing references inside the copied
		// hierarchy at the copies.
		static void Copy_Fields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static bool Serialized(Type t)
		{
			if (t.IsArray) return Serialized(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
			// A field of any other class type, or an array or List of one, is skipped and keeps
			// the copy's constructor value, while Unity also copies [System.Serializable] classes.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array)
			{
				Array copied = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copied.SetValue(Remap(array.GetValue(i), map), i);
				return copied;
			}
			if (value is IList list)
			{
				IList copied = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copied.Add(Remap(item, map));
				return copied;
			}
			return value;
		}

		internal static Coroutine Start_Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy || !owner.gameObject.live)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				c.done = true;
				return;
			}
			object current = c.routine.Current;
			c.frame = frame;
			c.wake = Time.now + (current is WaitForSeconds w ? w.seconds : 0);
			c.www = current as WWW;
			c.inner = current as Coroutine;
		}

		static bool Ready(Coroutine c)
		{
			return !c.done && c.frame < frame && Time.now >= c.wake - 1e-6 && (c.www == null || c.www.isDone) && (c.inner == null || c.inner.done);
		}

		static IEnumerable<T> Live<T>()
		{
			return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToList());
		}

		// Start once, before the first Update.
		static void Start_Pass()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && !b.started && !b.destroyed && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start");
				}
		}

		public static void Run_Frames(int count)
		{
			for (int i = 0; i < count; i++) Run_Frame();
		}

		static void Run_Frame()
		{
			frame++;
			Time.Advance();
			Input.Next_Frame();
			Start_Pass();
			Physics2D.Step(touching);
			// Only Update is sent each frame: LateUpdate, FixedUpdate and OnGUI are never called
			// here, though Unity calls them on scripts that define them.
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (AudioSource source in Live<AudioSource>()) source.Advance(Time.frame_seconds);
			foreach (KeyValuePair<Object, double> doomed in timed.ToList())
				if (doomed.Value <= Time.now + 1e-6)
				{
					timed.Remove(doomed);
					Remove(doomed.Key);
				}
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			// A Transform is taken off like any other component here, while Unity refuses to
			// destroy a Transform and logs an error.
			if (obj is Component c)
			{
				// OnDestroy is never sent here, for a component or a whole GameObject, while Unity
				// calls it on each destroyed script that was awoken.
				if (c.owner.activeInHierarchy && c is Behaviour b && b.enabled) b.Disabled();
				coroutines.RemoveAll(k => k.owner == c);
				c.owner.components.Remove(c);
				c.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			List<GameObject> all = Subtree(go).ToList();
			foreach (GameObject o in all)
				if (o.activeInHierarchy) Went_Inactive(o);
			foreach (GameObject o in all)
			{
				o.destroyed = true;
				foreach (Component k in o.components) k.destroyed = true;
				objects.Remove(o);
				coroutines.RemoveAll(k => k.owner.owner == o);
			}
			if (go.transform.parent_t != null) go.transform.parent_t.children.Remove(go.transform);
		}
	}
}
