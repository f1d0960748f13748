// Engine stand-in (UnityEngine): the player loop that Unity runs and this host steps by hand:
// frames of 0.02 s (Start, FixedUpdate and triggers, Update, Invoke and coroutines, LateUpdate,
// deferred Destroy), messages by reflection, Instantiate's deep copy. Engine itself is host-only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending { public Object obj; public double at; }
		class InvokeEntry { public MonoBehaviour mb; public string method; public double due; public float repeat; }

		static List<GameObject> objects = new List<GameObject>();
		static List<InvokeEntry> invokes = new List<InvokeEntry>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Pending> destroys = new List<Pending>();
		static Dictionary<string, Collider[]> touching = new Dictionary<string, Collider[]>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int nextId;
		internal static bool building;
		public static int FrameCount;
		public const float FrameTime = 0.02f;
		public static List<string> Errors = new List<string>();

		// Host entry points.
		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); touching.Clear(); Errors.Clear();
			Time.now = Time.fixedNow = Time.realNow = 0; Time.timeScale = 1f; Time.frameDelta = FrameTime; FrameCount = 0;
			Input.Reset();
			UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Reset();
			PlayerPrefs.Reload();
			Resources.ClearCache();
			RenderSettings.fog = false;
			Random.seed = 1;
		}

		public static void LoadScene(string path) { Loader.LoadScene(path); RunStarts(); }

		public static void Step(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Frame();
		}

		// A player's click: only on a button active in the hierarchy with no non-interactable
		// CanvasGroup above it; then one frame runs. False when refused.
		public static bool Click(GameObject go)
		{
			bool clickable = go.activeInHierarchy;
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) clickable = false;
			}
			if (clickable) { go.GetComponent<UI.Button>().onClick.Invoke(); Step(FrameTime); }
			return clickable;
		}

		public static List<GameObject> FindAll(string name)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in objects) if (go.name == name) r.Add(go);
			return r;
		}

		static void Frame()
		{
			FrameCount++;
			Time.realNow += FrameTime;
			Time.frameDelta = FrameTime * Time.timeScale;
			Time.now += Time.frameDelta;
			RunStarts();
			while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				Time.inFixed = true;
				try { Dispatch("FixedUpdate"); Physics.Triggers(); }
				finally { Time.inFixed = false; }
			}
			RunStarts();
			Dispatch("Update");
			RunInvokes();
			RunCoroutines();
			RunStarts();
			Dispatch("LateUpdate");
			RunDestroys();
		}

		internal static List<GameObject> Live() { return objects; }

		internal static void Register(GameObject go)
		{
			go.id = ++nextId;
			go.awoken = !building && !go.isAsset;
			if (!go.isAsset) objects.Add(go);
		}

		// Messages.
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == args) { found = m; break; }
				}
			}
			methods[key] = found;
			return found;
		}

		internal static object Call(Object c, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
				return r;
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				string text = inner.GetType().Name + ": " + inner.Message + " in " + c.GetType().Name + "." + m.Name + "\n" + inner.StackTrace;
				Errors.Add(text);
				Debug.LogError(text);
				return null;
			}
		}

		internal static bool Message(Component c, string name)
		{
			if (!(c is MonoBehaviour) || c.destroyed) return false;
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			Call(c, m, null);
			return true;
		}

		internal static void SendToAll(GameObject go, string name, object arg)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name, 1);
				if (m != null) Call(c, m, new object[] { arg });
			}
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = hasArg ? FindMethod(c.GetType(), name, 1) : null;
				if (m != null)
				{
					object v = arg;
					Type p = m.GetParameters()[0].ParameterType;
					if (v is string && p != typeof(string) && p != typeof(object)) v = Convert.ChangeType(v, p, System.Globalization.CultureInfo.InvariantCulture);
					Call(c, m, new object[] { v });
					any = true;
					continue;
				}
				m = FindMethod(c.GetType(), name, 0);
				if (m != null) { Call(c, m, null); any = true; }
			}
			if (!any) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void Dispatch(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.enabledFlag && !mb.destroyed && go.activeInHierarchy) Message(mb, name);
				}
			}
		}

		internal static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.activeInHierarchy || !go.awoken) continue;
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || mb.started || !mb.enabledFlag || mb.destroyed || !go.activeInHierarchy) continue;
						mb.started = true;
						again = true;
						Message(mb, "Start");
					}
				}
			}
		}

		// Activation: Awake once when an object first becomes active, OnEnable/OnDisable on changes.
		internal static List<GameObject> ActiveSubtree(GameObject go)
		{
			List<GameObject> r = new List<GameObject>();
			Subtree(go, r);
			r.RemoveAll(g => !g.activeInHierarchy);
			return r;
		}
		static void Subtree(GameObject go, List<GameObject> r)
		{
			r.Add(go);
			foreach (Transform c in go.transform.children) Subtree(c.gameObject, r);
		}

		internal static void ActivationChanged(GameObject go, List<GameObject> before)
		{
			List<GameObject> after = ActiveSubtree(go);
			foreach (GameObject g in before)
			{
				if (after.Contains(g)) continue;
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (mb.enabledFlag) Message(mb, "OnDisable");
					coroutines.RemoveAll(r => r.owner == mb);
				}
			}
			foreach (GameObject g in after)
			{
				if (before.Contains(g)) continue;
				bool first = !g.awoken;
				g.awoken = true;
				foreach (Component c in g.components.ToArray())
				{
					if (first) Message(c, "Awake");
					Behaviour b = c as Behaviour;
					if (b != null && b.enabledFlag && g.activeInHierarchy) Message(c, "OnEnable");
				}
			}
		}

		internal static void Awaken(Component c)
		{
			Message(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag) Message(c, "OnEnable");
		}

		// Components get Unity's serialisation defaults: "" strings, empty arrays and lists, new
		// instances of [Serializable] classes.
		internal static Component NewComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			if (type.Namespace == "UnityEngine.UI" || type == typeof(CanvasGroup)) go.MakeRect();
			Defaults(c, 0);
			go.components.Add(c);
			return c;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		internal static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !t.FullName.StartsWith("System.") && t.GetConstructor(Type.EmptyTypes) != null;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static void Defaults(object o, int depth)
		{
			if (depth > 4) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
				else if (IsSerializableClass(t)) { object v = Activator.CreateInstance(t); Defaults(v, depth + 1); f.SetValue(o, v); }
			}
		}

		// Instantiate: copy the hierarchy, its components and their serialized fields; references
		// into the copy are pointed at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				Object o = (Object)Activator.CreateInstance(original.GetType(), true);
				foreach (FieldInfo f in SerializedFields(original.GetType())) f.SetValue(o, f.GetValue(original));
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject root = CloneTree(src, null);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = position.HasValue ? position.Value : src.transform.position;
			root.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
			ActivationChanged(root, new List<GameObject>());
			return original is Component ? (Object)root.GetComponent(original.GetType()) : root;
		}

		// A copy of the hierarchy under parent, not yet awake.
		internal static GameObject CloneTree(GameObject src, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component[]> pairs = new List<Component[]>();
			bool wasBuilding = building;
			building = true;
			GameObject root;
			try { root = CopyObject(src, parent, map, pairs); }
			finally { building = wasBuilding; }
			foreach (Component[] p in pairs)
			{
				foreach (FieldInfo f in SerializedFields(p[0].GetType())) f.SetValue(p[1], CopyValue(f.GetValue(p[0]), map, 0));
				if (p[0] is Behaviour) ((Behaviour)p[1]).enabledFlag = ((Behaviour)p[0]).enabledFlag;
			}
			return root;
		}

		static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component[]> pairs)
		{
			GameObject go = new GameObject(src.name, false, src.transform is RectTransform);
			go.tag = src.tag; go.layer = src.layer; go.activeSelfFlag = src.activeSelfFlag;
			Transform t = go.transform;
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			if (t is RectTransform) ((RectTransform)t).rect = ((RectTransform)src.transform).rect;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			map[src] = go; map[src.transform] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(new Component[] { c, n });
			}
			foreach (Transform child in src.transform.children) CopyObject(child.gameObject, t, map, pairs);
			return go;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null)) { Object m; return map.TryGetValue(uo, out m) ? m : v; }
			Type t = v.GetType();
			if (t.IsValueType || t == typeof(string)) return v;
			if (t.IsArray)
			{
				Array a = (Array)v, r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return r;
			}
			if (IsList(t))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth));
				return r;
			}
			if (IsSerializableClass(t) && depth < 5)
			{
				object r = Activator.CreateInstance(t);
				foreach (FieldInfo f in SerializedFields(t)) f.SetValue(r, CopyValue(f.GetValue(v), map, depth + 1));
				return r;
			}
			return null;
		}

		// Destroy.
		internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new Pending { obj = obj, at = Time.now + t }); }

		static void RunDestroys()
		{
			foreach (Pending p in destroys.ToArray())
			{
				if (p.at > Time.now + 1e-6) continue;
				destroys.Remove(p);
				DestroyNow(p.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(go, all);
				foreach (GameObject g in all)
				{
					bool active = g.activeInHierarchy;
					foreach (Component c in g.components.ToArray())
					{
						if (active && c is MonoBehaviour && ((MonoBehaviour)c).enabledFlag) Message(c, "OnDisable");
						if (g.awoken) Message(c, "OnDestroy");
					}
				}
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) Forget(c);
					objects.Remove(g);
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp.go.activeInHierarchy && comp is MonoBehaviour && ((MonoBehaviour)comp).enabledFlag) Message(comp, "OnDisable");
				Message(comp, "OnDestroy");
				comp.go.components.Remove(comp);
				Forget(comp);
				return;
			}
			obj.destroyed = true;
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			invokes.RemoveAll(i => i.mb == c);
			coroutines.RemoveAll(r => r.owner == c);
		}

		// Invoke, on scaled time.
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { mb = mb, method = method, due = Time.now + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Exists(i => i.mb == mb && i.method == method); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (e.due > Time.now + 1e-6 || !invokes.Contains(e)) continue;
				if (e.repeat < 0) invokes.Remove(e); else e.due += Math.Max(e.repeat, 1e-4);
				MethodInfo m = FindMethod(e.mb.GetType(), e.method, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.mb, m, null);
			}
		}

		// Coroutines: WaitForSeconds on scaled time; anything else waits one frame.
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = mb };
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				c.done = true;
				return c;
			}
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Errors.Add(e.ToString());
				Debug.LogError(e.GetType().Name + ": " + e.Message + " in coroutine of " + c.owner.GetType().Name + "\n" + e.StackTrace);
				more = false;
			}
			if (!more) { c.done = true; coroutines.Remove(c); return; }
			object y = c.routine.Current;
			c.waitingFor = y as Coroutine;
			c.resumeAt = y is WaitForSeconds ? Time.now + ((WaitForSeconds)y).seconds : Time.now;
			c.resumeFrame = FrameCount + 1;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || !coroutines.Contains(c)) continue;
				if (FrameCount < c.resumeFrame || Time.now + 1e-6 < c.resumeAt) continue;
				if (c.waitingFor != null && !c.waitingFor.done) continue;
				Advance(c);
			}
		}


		// Trigger pairs, as the physics step reports them: one entry per pair of objects.
		internal static void UpdateTriggers(List<Collider[]> overlapping)
		{
			Dictionary<string, Collider[]> now = new Dictionary<string, Collider[]>();
			foreach (Collider[] p in overlapping)
			{
				GameObject a = p[0].gameObject, b = p[1].gameObject;
				string key = Math.Min(a.id, b.id) + ":" + Math.Max(a.id, b.id);
				if (!now.ContainsKey(key)) now[key] = p;
			}
			foreach (KeyValuePair<string, Collider[]> kv in touching)
			{
				if (now.ContainsKey(kv.Key)) continue;
				Collider a = kv.Value[0], b = kv.Value[1];
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.enabled || !b.enabled) continue;
				SendToAll(a.gameObject, "OnTriggerExit", b);
				SendToAll(b.gameObject, "OnTriggerExit", a);
			}
			foreach (KeyValuePair<string, Collider[]> kv in now)
			{
				string msg = touching.ContainsKey(kv.Key) ? "OnTriggerStay" : "OnTriggerEnter";
				Collider a = kv.Value[0], b = kv.Value[1];
				if (a.destroyed || b.destroyed) continue;
				SendToAll(a.gameObject, msg, b);
				if (!b.destroyed && !a.destroyed) SendToAll(b.gameObject, msg, a);
			}
			touching = now;
		}
	}
}
