// Stand-in for the UnityEngine core (Object, GameObject, Component, MonoBehaviour, Transform/RectTransform, coroutines, frame loop, Time, Debug): plain objects in memory, driven by StandIn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// The engine's part, for the host and the tests: frames, time, scenes, placeholders, logs. Also holds
	/// the bookkeeping the engine types share (live objects, scripts, coroutines, pending destroys).
	/// </summary>
	public static class StandIn
	{
		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_scripts = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> s_routines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> s_doomed = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> s_methods = new Dictionary<(Type, string, bool), MethodInfo>();
		internal static int s_defer, s_frame, s_nextId;
		internal static bool s_inFrame;
		internal static double s_time, s_unscaled;
		internal static float s_dt, s_udt;

		/// <summary>Env GAME_DATA_DIR, default "&lt;current dir&gt;/.gamedata" (made on first use).</summary>
		public static string DataDir
		{
			get
			{
				string d = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(d)) d = Path.Combine(Directory.GetCurrentDirectory(), ".gamedata");
				Directory.CreateDirectory(d);
				return d;
			}
		}

		/// <summary>Debug output, each line prefixed "Log: ", "Warning: " or "Error: ".</summary>
		public static List<string> Logs { get; } = new List<string>();
		/// <summary>What the player would see from the device: alerts, store, share, OpenURL.</summary>
		public static List<string> DeviceLog { get; } = new List<string>();

		/// <summary>Kept for the host, whose screen prints each device line once.</summary>
		public static void Device(string line)
		{
			DeviceLog.Add(line);
		}

		public static void RegisterScene(int buildIndex, string name, Action build) => SceneManager.s_builders[buildIndex] = (name, build);

		/// <summary>Runs ceil(seconds*60) frames of 1/60 s.</summary>
		public static void Advance(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds * 60 - 1e-4); n > 0; n--) Frame();
		}

		/// <summary>
		/// One frame: pending scene load, Awake/OnEnable for newly active scripts, Start, Update,
		/// coroutines, end-of-frame waits, destroys, scene loads asked for during the frame.
		/// </summary>
		public static void Frame()
		{
			if (s_inFrame) return;
			s_inFrame = true;
			try {
				SceneManager.RunPending(false);
				s_frame++;
				// Every frame here lasts exactly 1/60 s of unscaled time, so Time.deltaTime is
				// always 1/60 times timeScale. Unity measures it from the real time between
				// frames.
				s_udt = 1f / 60f;
				s_dt = s_udt * Time.timeScale;
				s_time += s_dt;
				s_unscaled += s_udt;
				foreach (var mb in s_scripts.ToArray()) mb.Refresh();
				foreach (var mb in s_scripts.ToArray())
					if (mb.m_on && !mb.m_started && !mb.m_destroyed) { mb.m_started = true; Message(mb, "Start"); }
				foreach (var mb in s_scripts.ToArray())
					if (mb.m_on && mb.m_started && !mb.m_destroyed) Message(mb, "Update");
				foreach (var co in s_routines.ToArray())
					if (co.Alive() && !(co.m_wait is WaitForEndOfFrame) && co.Ready()) co.Step();
				foreach (var co in s_routines.ToArray())
					if (co.Alive() && co.m_wait is WaitForEndOfFrame) co.Step();
				var due = s_doomed.Where(d => d.Value <= s_time + 1e-6).ToList();
				s_doomed.RemoveAll(d => d.Value <= s_time + 1e-6);
				foreach (var d in due) Kill(d.Key);
				SceneManager.RunPending(true);
				s_routines.RemoveAll(c => c.m_done);
			} finally {
				s_inFrame = false;
			}
		}

		/// <summary>OnApplicationPause(paused) on every enabled script of an active object.</summary>
		public static void SendApplicationPause(bool paused)
		{
			foreach (var mb in s_scripts.ToArray()) if (mb.m_on && !mb.m_destroyed) Message(mb, "OnApplicationPause", paused);
		}

		/// <summary>A blank placeholder object in the scene, under parent: it makes missing children and UI components on demand.</summary>
		public static GameObject Placeholder(string name, Transform parent = null)
		{
			var go = new GameObject(name) { m_placeholder = true };
			go.m_tr.SetParent(parent, false);
			return go;
		}

		/// <summary>
		/// Gives every unset editor field of mb (public or [SerializeField], not [HideInInspector]) of
		/// an engine type (GameObject, a component, Sprite, AudioClip..., or an array or list of them)
		/// a blank placeholder named after the field, made under parent. Links to scripts are left
		/// to the scene builder. An array the script sized itself (Stage052's new Text[4]) keeps its
		/// length; its empty slots get blanks.
		/// </summary>
		public static void Fill(MonoBehaviour mb, Transform parent)
		{
			for (var t = mb.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					FillField(mb, f, parent);
		}

		public static void FillField(MonoBehaviour mb, FieldInfo f, Transform parent)
		{
			if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsInitOnly || f.IsDefined(typeof(HideInInspector)) || f.IsDefined(typeof(NonSerializedAttribute))) return;
			var v = f.GetValue(mb);
			var ft = f.FieldType;
			if (v is Object[] given && Blankable(ft.GetElementType())) {
				for (int i = 0; i < given.Length; i++)
					if (given[i] == null) given[i] = (Object)Blank(ft.GetElementType(), f.Name + " " + (i + 1), parent);
				return;
			}
			if (v != null && !(v is Object o && o == null)) return;
			if (ft.IsArray && Blankable(ft.GetElementType())) {
				var arr = Array.CreateInstance(ft.GetElementType(), 2);
				for (int i = 0; i < arr.Length; i++) arr.SetValue(Blank(ft.GetElementType(), f.Name + " " + (i + 1), parent), i);
				f.SetValue(mb, arr);
			} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Blankable(ft.GetGenericArguments()[0])) {
				var list = (IList)Activator.CreateInstance(ft);
				for (int i = 0; i < 2; i++) list.Add(Blank(ft.GetGenericArguments()[0], f.Name + " " + (i + 1), parent));
				f.SetValue(mb, list);
			} else if (Blankable(ft)) {
				f.SetValue(mb, Blank(ft, f.Name, parent));
			}
		}

		static bool Blankable(Type t) =>
			typeof(Object).IsAssignableFrom(t) && t.Assembly == typeof(Object).Assembly && !t.IsAbstract
			&& t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(Object);

		static object Blank(Type t, string name, Transform parent)
		{
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) {
				var go = Placeholder(name, parent);
				return t == typeof(GameObject) ? go : (object)(go.GetComponent(t) ?? go.AddComponent(t));
			}
			var asset = (Object)Activator.CreateInstance(t, true);
			asset.name = name;
			return asset;
		}

		// ---- internals shared by the engine types ----

		internal static void Write(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString());
			lock (Logs) Logs.Add(line);
			if (Environment.GetEnvironmentVariable("GAME_LOG") == "1") Console.Error.WriteLine(line);
		}

		/// <summary>An instance method by name on the type or its bases (any visibility, 0 or 1 parameter).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool routine)
		{
			var key = (type, name, routine);
			if (s_methods.TryGetValue(key, out var m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1
						&& (!routine || typeof(IEnumerator).IsAssignableFrom(x.ReturnType)));
			return s_methods[key] = m;
		}

		/// <summary>Invokes m with arg (converted to its parameter); exceptions are logged, as the engine does.</summary>
		internal static object Call(object target, MethodInfo m, object arg)
		{
			try {
				var ps = m.GetParameters();
				return m.Invoke(target, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			} catch (Exception e) when (e is ArgumentException || e is InvalidCastException || e is FormatException) {
				Debug.LogException(e);
			}
			return null;
		}

		static object Convert(object v, Type pt)
		{
			if (v == null) return pt.IsValueType ? Activator.CreateInstance(pt) : null;
			if (pt.IsInstanceOfType(v)) return v;
			if (pt.IsEnum) return Enum.ToObject(pt, v);
			if (v is IConvertible && (pt.IsPrimitive || pt == typeof(string))) return System.Convert.ChangeType(v, pt, CultureInfo.InvariantCulture);
			return v;
		}

		/// <summary>An engine message (Awake, Update, ...); a method returning IEnumerator runs as a coroutine.</summary>
		internal static bool Message(MonoBehaviour mb, string name, object arg = null)
		{
			var m = FindMethod(mb.GetType(), name, false);
			if (m == null) return false;
			if (Call(mb, m, arg) is IEnumerator e) StartRoutine(mb, e, null);
			return true;
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!mb.m_go.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = mb, m_routine = e, m_name = name };
			mb.m_wasLive = true;
			s_routines.Add(co);
			co.Step();
			return co;
		}

		internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (var co in s_routines) if (ReferenceEquals(co.m_owner, mb) && which(co)) co.m_done = true;
		}

		internal static void RefreshTree(GameObject g)
		{
			if (s_defer > 0) return;
			foreach (var c in g.m_comps.ToArray()) (c as MonoBehaviour)?.Refresh();
			foreach (var ch in g.m_tr.m_children.ToArray()) RefreshTree(ch.m_go);
		}

		internal static void RefreshAll()
		{
			foreach (var mb in s_scripts.ToArray()) mb.Refresh();
		}

		internal static void QueueDestroy(Object o, float delay)
		{
			if ((object)o != null && !o.m_destroyed) s_doomed.Add(new KeyValuePair<Object, double>(o, s_time + delay));
		}

		/// <summary>Destroys now: OnDisable, coroutines stopped, OnDestroy, then the object compares equal to null.</summary>
		internal static void Kill(Object o)
		{
			if ((object)o == null || o.m_destroyed) return;
			if (o is GameObject g) {
				g.m_tr.Detach();
				KillTree(g);
				s_objects.RemoveAll(x => x.m_destroyed);
			} else if (o is Transform) {
				Debug.LogError("Destroying the transform component is not allowed.");
				return;
			} else if (o is Component c) {
				KillComponent(c);
				c.m_go.m_comps.RemoveAll(x => ReferenceEquals(x, c));
			}
			o.m_destroyed = true;
			s_scripts.RemoveAll(x => x.m_destroyed);
		}

		static void KillTree(GameObject g)
		{
			foreach (var ch in g.m_tr.m_children.ToArray()) KillTree(ch.m_go);
			foreach (var c in g.m_comps.ToArray()) KillComponent(c);
			g.m_destroyed = true;
		}

		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb) {
				if (mb.m_on) { mb.m_on = false; Message(mb, "OnDisable"); }
				StopRoutines(mb, co => true);
				if (mb.m_awoken) Message(mb, "OnDestroy");
			}
			c.m_destroyed = true;
		}

		/// <summary>Deep copy of a hierarchy; references inside it are pointed at the copies.</summary>
		internal static GameObject Clone(GameObject src, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			s_defer++;
			try {
				root = Copy(src, null, map);
				root.name = src.name + "(Clone)";
				foreach (var v in map.Values.ToArray()) if (v is Component c && !(c is Transform)) Remap(c, map);
			} finally {
				s_defer--;
			}
			RefreshTree(root);
			return root;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, m_active = src.m_active, m_placeholder = src.m_placeholder };
			map[src] = go;
			map[src.m_tr] = go.m_tr;
			go.m_tr.CopyFrom(src.m_tr);
			if ((object)parent != null) { go.m_tr.m_parent = parent; parent.m_children.Add(go.m_tr); }
			foreach (var c in src.m_comps) {
				if (c is Transform || c.m_destroyed) continue;
				var k = (Component)c.CloneRaw();
				k.m_go = go;
				go.m_comps.Add(k);
				map[c] = k;
				if (k is MonoBehaviour mb) { mb.m_awoken = mb.m_started = mb.m_on = mb.m_busy = mb.m_wasLive = false; s_scripts.Add(mb); }
				k.OnCloned();
			}
			foreach (var ch in src.m_tr.m_children) Copy(ch.m_go, go.m_tr, map);
			return go;
		}

		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c), n;
					if (v == null) continue;
					if (v is Object o) {
						if (map.TryGetValue(o, out n)) f.SetValue(c, n);
					} else if (v is Array a && a.Rank == 1) {
						var b = (Array)a.Clone();
						for (int i = 0; i < b.Length; i++) if (b.GetValue(i) is Object e && map.TryGetValue(e, out n)) b.SetValue(n, i);
						f.SetValue(c, b);
					} else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
						var m = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in l) m.Add(e is Object eo && map.TryGetValue(eo, out n) ? n : e);
						f.SetValue(c, m);
					}
				}
		}

		static readonly Dictionary<string, Type> s_scriptTypes = new Dictionary<string, Type>();

		/// <summary>The MonoBehaviour type of that name in any loaded assembly, or null.</summary>
		internal static Type ScriptType(string name)
		{
			if (s_scriptTypes.TryGetValue(name, out var found)) return found;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				found = types.FirstOrDefault(t => t != null && t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);
				if (found != null) break;
			}
			return s_scriptTypes[name] = found;
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	/// <summary>Base of every engine object. A destroyed object compares equal to null.</summary>
	public class Object
	{
		internal bool m_destroyed;
		internal int m_id = ++StandIn.s_nextId;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;
		public override int GetHashCode() => m_id;

		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.m_destroyed, yn = (object)y == null || y.m_destroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);

		internal Object CloneRaw()
		{
			// MemberwiseClone copies every field, including private and non-serialized ones. A
			// reference to a plain object, such as a dictionary, stays shared with the original,
			// because Remap makes new arrays and lists only. Unity builds a copy from its
			// serialized fields alone, so its other fields start as they would in a new instance.
			var o = (Object)MemberwiseClone();
			o.m_id = ++StandIn.s_nextId;
			o.m_destroyed = false;
			return o;
		}

		/// <summary>Destroyed at the end of the frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t = 0f) => StandIn.QueueDestroy(obj, t);

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go == null) return;
			while ((object)go.m_tr.m_parent != null) go = go.m_tr.m_parent.m_go;
			go.m_keep = true;
		}

		public static Object Instantiate(Object original)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject g) return StandIn.Clone(g, out _);
			if (original is Component c) {
				StandIn.Clone(c.m_go, out var map);
				return (Object)map[c];
			}
			// Unity names such a copy after the original with "(Clone)" appended. This copy keeps
			// the original's name unchanged.
			return original.CloneRaw();
		}
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);

		/// <summary>Objects of the type on active objects of the scene, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var g in StandIn.s_objects.ToArray()) {
				if (g.m_destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (var c in g.m_comps) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_comps = new List<Component>();
		internal readonly RectTransform m_tr;
		internal bool m_active = true, m_inScene = true, m_placeholder, m_keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, whereas Unity gives objects that are not UI
			// a plain Transform. So casting transform to RectTransform never fails in this stub.
			m_tr = new RectTransform { m_go = this };
			m_comps.Add(m_tr);
			StandIn.s_objects.Add(this);
		}

		public Transform transform => m_tr;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_active;
		/// <summary>Active itself and all its parents, and part of the scene (a loaded prefab is not).</summary>
		public bool activeInHierarchy => m_active && ((object)m_tr.m_parent != null ? m_tr.m_parent.m_go.activeInHierarchy : m_inScene);
		internal bool ActiveChain => m_active && ((object)m_tr.m_parent == null || m_tr.m_parent.m_go.ActiveChain);

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			m_active = value;
			StandIn.RefreshTree(this);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract) {
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_tr;
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.m_go = this;
			m_comps.Add(c);
			c.OnAdded();
			if (c is MonoBehaviour mb) { StandIn.s_scripts.Add(mb); mb.Refresh(); }
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>A placeholder asked for an engine component it lacks makes a blank one.</summary>
		public Component GetComponent(Type type)
		{
			foreach (var c in m_comps) if (type.IsInstanceOfType(c)) return c;
			// Unity returns null whenever no component matches. Only this stub's placeholders
			// answer with a new blank component.
			return Invent(type);
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => m_comps.OfType<T>().ToArray();

		public T GetComponentInChildren<T>()
		{
			var found = Collect<T>(false);
			// Unity returns null when nothing in the hierarchy matches. Here a placeholder adds
			// the component to itself instead.
			return found.Count > 0 ? found[0] : (T)(object)Invent(typeof(T));
		}
		/// <summary>Depth first from this object; objects that are not active are skipped unless includeInactive.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(includeInactive).ToArray();

		List<T> Collect<T>(bool includeInactive)
		{
			var found = new List<T>();
			if (includeInactive || ActiveChain) Collect(found, includeInactive);
			return found;
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !m_active) return;
			found.AddRange(m_comps.OfType<T>());
			foreach (var ch in m_tr.m_children) ch.m_go.Collect(found, includeInactive);
		}

		Component Invent(Type type)
		{
			if (!m_placeholder || type.Assembly != typeof(GameObject).Assembly || !typeof(Component).IsAssignableFrom(type)) return null;
			if (type.IsAbstract && type.IsAssignableFrom(typeof(UI.Image))) type = typeof(UI.Image);
			return type.IsAbstract ? null : AddComponent(type);
		}

		/// <summary>Calls the method on every script of the object (any visibility); logs when none has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool any = false;
			foreach (var c in m_comps.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed) any |= StandIn.Message(mb, methodName, value);
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active object of that name.</summary>
		public static GameObject Find(string name)
		{
			// Unity's GameObject.Find reads a name containing '/' as a path through the hierarchy.
			// Here the whole string is compared with each object's name.
			foreach (var g in StandIn.s_objects.ToArray()) if (!g.m_destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public GameObject gameObject => m_go;
		public Transform transform => m_go.m_tr;
		public override string name { get { return m_go.name; } set { m_go.name = value; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public bool CompareTag(string t) => m_go.tag == t;
		public T GetComponent<T>() => m_go.GetComponent<T>();
		public T[] GetComponents<T>() => m_go.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);

		internal virtual void OnAdded() { }
		internal virtual void OnCloned() { }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { if (m_enabled == value) return; m_enabled = value; (this as MonoBehaviour)?.Refresh(); }
		}
	}

	/// <summary>
	/// A script: Awake when its object is first active, OnEnable/OnDisable as it turns on and off, Start
	/// before its first Update, coroutines until its object is deactivated or destroyed.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_on, m_busy, m_wasLive;

		internal void Refresh()
		{
			if (m_destroyed || m_busy || StandIn.s_defer > 0) return;
			bool live = m_go.activeInHierarchy;
			if (live && !m_awoken) {
				m_awoken = true;
				m_busy = true;
				try { StandIn.Message(this, "Awake"); } finally { m_busy = false; }
				if (m_destroyed) return;
				live = m_go.activeInHierarchy;
			}
			bool on = live && enabled;
			if (on != m_on) {
				m_on = on;
				StandIn.Message(this, on ? "OnEnable" : "OnDisable");
			}
			if (!live && m_wasLive) StopAllCoroutines();
			m_wasLive = live;
		}

		/// <summary>Runs the body at once up to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartRoutine(this, routine, null);

		/// <summary>The IEnumerator method of that name on this script (or a base), with value as its argument.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var m = StandIn.FindMethod(GetType(), methodName, true);
			if (m == null) {
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StandIn.StartRoutine(this, StandIn.Call(this, m, value) as IEnumerator, methodName);
		}

		/// <summary>Stops the coroutines of this script that were started by that name.</summary>
		public void StopCoroutine(string methodName) => StandIn.StopRoutines(this, co => co.m_name == methodName);
		public void StopCoroutine(Coroutine routine) => StandIn.StopRoutines(this, co => co == routine);
		public void StopAllCoroutines() => StandIn.StopRoutines(this, co => true);
	}

	public class YieldInstruction { }

	/// <summary>Waits in scaled time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine; yielding it waits until it has finished.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_name;
		internal bool m_done;
		internal object m_wait;
		internal int m_frame;
		internal double m_until;

		internal bool Alive()
		{
			if (!m_done && (m_owner.m_destroyed || !m_owner.m_go.activeInHierarchy)) m_done = true;
			return !m_done;
		}

		internal bool Ready()
		{
			switch (m_wait) {
				case WaitForSeconds _: return StandIn.s_frame > m_frame && StandIn.s_time + 1e-5 >= m_until;
				case Coroutine c: return c.m_done;
				case WWW w: return w.isDone;
				case AsyncOperation a: return a.isDone;
				case WaitForEndOfFrame _: return false;
				default: return StandIn.s_frame > m_frame;
			}
		}

		internal void Step()
		{
			if (m_done) return;
			bool more;
			try { more = m_routine.MoveNext(); } catch (Exception e) { Debug.LogException(e); more = false; }
			if (m_done) return;
			if (!more) { m_done = true; return; }
			object w = m_routine.Current;
			if (w is IEnumerator nested) w = m_owner.StartCoroutine(nested);
			m_wait = w;
			m_frame = StandIn.s_frame;
			if (w is WaitForSeconds s) m_until = StandIn.s_time + s.m_seconds;
		}
	}

	/// <summary>Position, scale, rotation and the parent/children/sibling order of an object.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_pos, m_scale = Vector3.one;   // for a RectTransform m_pos is anchoredPosition3D
		internal Quaternion m_rot = Quaternion.identity;

		internal virtual Vector2 AnchorOffset() => Vector2.zero;

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public int childCount => m_children.Count;
		public Transform root => (object)m_parent == null ? this : m_parent.root;
		public Vector3 localPosition
		{
			get { var o = AnchorOffset(); return new Vector3(m_pos.x + o.x, m_pos.y + o.y, m_pos.z); }
			set { var o = AnchorOffset(); m_pos = new Vector3(value.x - o.x, value.y - o.y, value.z); }
		}
		public Vector3 localScale { get { return m_scale; } set { m_scale = value; } }
		public Quaternion localRotation { get { return m_rot; } set { m_rot = value; } }
		public Vector3 localEulerAngles { get { return m_rot.eulerAngles; } set { m_rot = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return m_rot.eulerAngles; } set { m_rot = Quaternion.Euler(value); } }

		/// <summary>Where the local origin sits in root space, and the scale there (rotation ignored).</summary>
		internal void World(out Vector2 pos, out Vector2 scale)
		{
			Vector3 lp = localPosition;
			if ((object)m_parent == null) { pos = lp; scale = m_scale; return; }
			m_parent.World(out var pp, out var ps);
			pos = new Vector2(pp.x + ps.x * lp.x, pp.y + ps.y * lp.y);
			scale = new Vector2(ps.x * m_scale.x, ps.y * m_scale.y);
		}

		public Vector3 position
		{
			get { World(out var p, out _); return new Vector3(p.x, p.y, m_pos.z); }
			set {
				if ((object)m_parent == null) { localPosition = value; return; }
				m_parent.World(out var pp, out var ps);
				localPosition = new Vector3(Div(value.x - pp.x, ps.x), Div(value.y - pp.y, ps.y), value.z);
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		/// <summary>A child out of range is an error, except on a placeholder, which makes blank children up to it.</summary>
		public Transform GetChild(int index)
		{
			if (m_go.m_placeholder)
				while (index >= m_children.Count) StandIn.Placeholder(m_children.Count.ToString(), this);
			if (index < 0 || index >= m_children.Count) throw new UnityException("Transform child out of bounds");
			return m_children[index];
		}

		/// <summary>The direct child of that name; a placeholder makes it when missing.</summary>
		public Transform FindChild(string name)
		{
			// Unity's Transform.Find (which FindChild stands for) also takes a slash-separated
			// path. Here the whole string is compared with each direct child's name.
			foreach (var c in m_children) if (c.m_go.name == name) return c;
			if (!m_go.m_placeholder) return null;
			return StandIn.Placeholder(name, this).m_tr;
		}

		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();
		public bool IsChildOf(Transform p) => ReferenceEquals(this, p) || (object)m_parent != null && m_parent.IsChildOf(p);

		public int GetSiblingIndex() => (object)m_parent == null ? 0 : m_parent.m_children.FindIndex(t => ReferenceEquals(t, this));
		public void SetSiblingIndex(int index)
		{
			if ((object)m_parent == null) return;
			var list = m_parent.m_children;
			list.RemoveAll(t => ReferenceEquals(t, this));
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public void SetParent(Transform parent) => SetParent(parent, true);
		/// <summary>worldPositionStays keeps the position and scale in root space.</summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_parent) || (object)parent != null && parent.IsChildOf(this)) return;
			World(out var wp, out var ws);
			Detach();
			m_parent = parent;
			if ((object)parent != null) parent.m_children.Add(this);
			if (worldPositionStays) {
				position = new Vector3(wp.x, wp.y, m_pos.z);
				Vector2 ps = Vector2.one;
				if ((object)parent != null) parent.World(out _, out ps);
				m_scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), m_scale.z);
			}
			StandIn.RefreshTree(m_go);
		}

		internal void Detach()
		{
			if ((object)m_parent != null) m_parent.m_children.RemoveAll(t => ReferenceEquals(t, this));
			m_parent = null;
		}
	}

	/// <summary>
	/// A UI rectangle: anchoredPosition/sizeDelta/pivot/anchors relative to the parent's rectangle. The
	/// rectangle of the root is in screen space (its anchoredPosition is its pivot's screen position).
	/// </summary>
	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

		internal Vector2 Size
		{
			get {
				var p = m_parent as RectTransform;
				if ((object)p == null) return sizeDelta;
				var ps = p.Size;
				return new Vector2(ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y);
			}
		}

		// From the parent's pivot to this object's anchor reference point.
		internal override Vector2 AnchorOffset()
		{
			var p = m_parent as RectTransform;
			if ((object)p == null) return Vector2.zero;
			var ps = p.Size;
			float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x, ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
			return new Vector2((ax - p.pivot.x) * ps.x, (ay - p.pivot.y) * ps.y);
		}

		public Vector2 anchoredPosition { get { return m_pos; } set { m_pos = new Vector3(value.x, value.y, m_pos.z); } }
		public Vector3 anchoredPosition3D { get { return m_pos; } set { m_pos = value; } }
		public Rect rect { get { var s = Size; return new Rect(-pivot.x * s.x, -pivot.y * s.y, s.x, s.y); } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set {
				var d = value - offsetMin;
				sizeDelta -= d;
				anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set {
				var d = value - offsetMax;
				sizeDelta += d;
				anchoredPosition += Vector2.Scale(d, pivot);
			}
		}

		internal void CopyFrom(RectTransform s)
		{
			m_pos = s.m_pos; m_scale = s.m_scale; m_rot = s.m_rot;
			anchorMin = s.anchorMin; anchorMax = s.anchorMax; pivot = s.pivot; sizeDelta = s.sizeDelta;
		}
	}

	/// <summary>Screen points are in root space (see RectTransform); the camera is not used.</summary>
	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			rect.World(out var o, out var s);
			localPoint = Vector2.zero;
			if (s.x == 0 || s.y == 0) return false;
			localPoint = new Vector2((screenPoint.x - o.x) / s.x, (screenPoint.y - o.y) / s.y);
			return true;
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			return ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out var p) && rect.rect.Contains(p);
		}
	}

	public static class Time
	{
		public static float time => (float)StandIn.s_time;
		public static float deltaTime => StandIn.s_dt;
		public static float unscaledTime => (float)StandIn.s_unscaled;
		public static float unscaledDeltaTime => StandIn.s_udt;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount => StandIn.s_frame;
	}

	public static class Debug
	{
		public static void Log(object message) => StandIn.Write("Log: ", message);
		public static void LogWarning(object message) => StandIn.Write("Warning: ", message);
		public static void LogError(object message) => StandIn.Write("Error: ", message);
		public static void LogException(Exception exception) => StandIn.Write("Error: ", exception);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
	}
}
