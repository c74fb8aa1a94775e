// Stand-in for the Unity player loop: the host's entry to the engine stand-in. It builds scenes through
// builders the host registers, runs one fixed frame at a time (Start, input, physics, Update,
// coroutines, invokes, OnGUI, then destroys and scene loads), and reports logs, URLs and quitting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Runs scripts by reflection, finding each method by name and argument count and caching it
	/// per type. A created component gets Main, Awake and OnEnable at once. During a scene build
	/// those calls wait until the builder returns and onSceneLoaded has been raised. Frame then
	/// calls Start once, Update, coroutine steps, due invokes and OnGUI, each only on scripts that
	/// are enabled and whose object is active. Only after OnGUI does it remove objects queued by
	/// Destroy and apply at most one queued load whose activation is allowed.
	/// </summary>
	public static class Engine {
		public static float frameLength = 0.02f;
		public static int frameCount;
		public static string loadedLevelName = "";
		public static bool quitRequested;
		public static readonly List<string> errors = new List<string>();
		public static event Action<string> onLog;
		public static event Action<string> onSceneLoaded;
		public static event Action<string> onOpenURL;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static bool buildingTemplate;
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static List<Component> pendingAwake;

		internal sealed class Invocation {
			internal MonoBehaviour owner;
			internal string method;
			internal float at;
			internal float repeat;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// A template (prefab) object: outside the scene, never run, only copied by Instantiate.
		public static GameObject NewTemplate(string name) {
			buildingTemplate = true;
			try { return new GameObject(name); } finally { buildingTemplate = false; }
		}

		// Every live object of the scene, kept ones included.
		public static IEnumerable<GameObject> liveObjects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static void Log(string line) { onLog?.Invoke(line); }

		internal static void Error(string line) {
			errors.Add(line);
			Log(line);
		}

		internal static void OpenURL(string url) { onOpenURL?.Invoke(url); }

		// Clears the whole engine state, as a fresh start of the program.
		public static void Reset() {
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			toDestroy.Clear();
			loads.Clear();
			errors.Clear();
			pendingAwake = null;
			frameCount = 0;
			loadedLevelName = "";
			quitRequested = false;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			AudioListener.volume = 1;
			AudioListener.pause = false;
			Physics.Reset();
		}

		public static void LoadScene(string name) {
			if (!scenes.TryGetValue(name, out Action build)) {
				Error("Scene '" + name + "' couldn't be loaded: it is not in the build");
				return;
			}
			foreach (var o in objects.ToList())
				if (!o.destroyed && o.transform.parent == null && !o.kept) DestroyNow(o);
			objects.RemoveAll(o => o.destroyed);
			pendingAwake = new List<Component>();
			try { build(); } finally {
				var created = pendingAwake;
				pendingAwake = null;
				loadedLevelName = name;
				onSceneLoaded?.Invoke(name);
				foreach (var c in created) Awake(c);
			}
		}

		internal static AsyncOperation QueueLoad(string name) {
			var op = new AsyncOperation { scene = name };
			loads.Add(op);
			return op;
		}

		internal static void Created(Component c) {
			if (pendingAwake != null) pendingAwake.Add(c);
			else Awake(c);
		}

		static void Awake(Component c) {
			if (c.destroyed || c.gameObject == null || c.gameObject.destroyed) return;
			if (c is MonoBehaviour mb) {
				if (!behaviours.Contains(mb)) behaviours.Add(mb);
				if (!mb.awoken && mb.gameObject.activeInHierarchy) {
					mb.awoken = true;
					// Unity calls no method named Main; this calls one, when the script has it,
					// before Awake.
					Call(mb, "Main", new object[0]);
					Call(mb, "Awake", new object[0]);
					if (mb.enabled) Call(mb, "OnEnable", new object[0]);
				}
			}
		}

		internal static void Activate(GameObject go) {
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour mb) {
					if (!mb.awoken) Awake(mb);
					else if (mb.enabled) Call(mb, "OnEnable", new object[0]);
				}
			foreach (var child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		internal static void QueueDestroy(Object obj) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }

		/// <summary>
		/// Only marks the object, its children and their components destroyed and unlinks them from
		/// their parents, while Unity also calls OnDisable and OnDestroy on the scripts of a
		/// destroyed object.
		/// </summary>
		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
				go.transform.parentTransform?.children.Remove(go.transform);
			} else if (obj is Component c) {
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			} else obj.destroyed = true;
		}

		static bool Runs(MonoBehaviour mb) {
			return !mb.destroyed && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy;
		}

		// Runs one frame.
		public static void Frame() {
			frameCount++;
			Time.Advance(frameLength);
			foreach (var mb in behaviours.ToList())
				if (mb.awoken && !mb.started && Runs(mb)) {
					mb.started = true;
					Call(mb, "Start", new object[0]);
				}
			Input.BeginFrame();
			Physics.Step(Time.deltaTime);
			foreach (var mb in behaviours.ToList())
				if (mb.started && Runs(mb)) Call(mb, "Update", new object[0]);
			StepCoroutines();
			RunInvokes();
			GUI.BeginFrame();
			// OnGUI is called once per frame here, while Unity calls it several times per frame,
			// once for each GUI event such as layout, repaint and input.
			foreach (var mb in behaviours.ToList())
				if (mb.started && Runs(mb) && Method(mb.GetType(), "OnGUI", 0) != null) {
					GUI.BeginCall(mb.GetType().Name + "@" + mb.gameObject.name);
					Call(mb, "OnGUI", new object[0]);
				}
			GUI.EndFrame();
			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			var ready = loads.FirstOrDefault(l => l.allowSceneActivation);
			if (ready != null) {
				loads.Remove(ready);
				LoadScene(ready.scene);
				ready.isDone = true;
			}
			PlayerPrefs.Flush();
		}

		public static void Run(float seconds) {
			int frames = (int)Math.Round(seconds / frameLength);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		// Calls the method on every script of the object, with no error where none has it.
		internal static void Notify(GameObject go, string name, params object[] args) {
			foreach (var c in go.components.ToList())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, name, args);
		}

		// Sends OnApplicationPause to every running script.
		public static void ApplicationPause(bool paused) {
			foreach (var mb in behaviours.ToList())
				if (mb.awoken && !mb.destroyed) Call(mb, "OnApplicationPause", new object[] { paused });
		}

		// The script's method of that name taking that many arguments, public or not, inherited or not.
		internal static MethodInfo Method(Type type, string name, int argc) {
			var key = (type, name, argc);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethod);
			methods[key] = found;
			return found;
		}

		// Calls the script's method by name; a method returning IEnumerator runs as a coroutine.
		internal static bool Call(MonoBehaviour mb, string name, object[] args) {
			var m = Method(mb.GetType(), name, args.Length);
			if (m == null && args.Length == 1) {
				m = Method(mb.GetType(), name, 0);
				args = new object[0];
			}
			if (m == null) return false;
			if (args.Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				if (args[0] != null && !p.IsInstanceOfType(args[0]) && args[0] is IConvertible) args[0] = Convert.ChangeType(args[0], p);
			}
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) {
				Error("Exception in " + mb.GetType().Name + "." + name + ": " + e.InnerException);
				return true;
			}
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var co = new Coroutine(owner, routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co) {
			co.waitingFor = null;
			while (true) {
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) {
					Error("Exception in coroutine of " + co.owner?.GetType().Name + ": " + e);
					co.done = true;
					return;
				}
				if (!moved) {
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
				co.waitingFor = y;
				co.steppedAt = frameCount;
				return;
			}
		}

		static bool Ready(Coroutine co) {
			switch (co.waitingFor) {
				case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				default: return co.steppedAt < frameCount;
			}
		}

		static void StepCoroutines() {
			foreach (var co in coroutines.ToList()) {
				var owner = co.owner;
				if (!ReferenceEquals(owner, null) && (owner.destroyed || (owner.gameObject != null && !owner.gameObject.activeInHierarchy))) co.done = true;
				else if (!co.done && co.steppedAt < frameCount && Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) {
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		static void RunInvokes() {
			foreach (var inv in invokes.ToList()) {
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time + 1e-5f < inv.at) continue;
				if (inv.repeat < 0) invokes.Remove(inv);
				else inv.at += Math.Max(inv.repeat, frameLength);
				Call(inv.owner, inv.method, new object[0]);
			}
		}

		// Instantiate: a deep copy of the object and its children, with references into its own
		// hierarchy pointed at the copy.
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			var clone = CloneTree(original, null, map);
			clone.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			foreach (var pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) Created(c);
			return clone;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			var go = new GameObject(original.name);
			go.tag = original.tag;
			go.activeSelf = original.activeSelf;
			map[original] = go;
			map[original.transform] = go.transform;
			go.transform.parentTransform = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			go.transform.rotation = original.transform.rotation;
			foreach (var c in original.components)
				if (!(c is Transform) && !c.destroyed) {
					var copy = (Component)Activator.CreateInstance(c.GetType(), true);
					go.Attach(copy);
					map[c] = copy;
				}
			foreach (var child in original.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>
		/// Copies every instance field, private ones included, and arrays of objects, values or
		/// strings, but leaves fields of other reference types such as lists as the new instance's
		/// constructor set them; Unity's Instantiate copies only serialized fields, lists and
		/// serializable classes among them.
		/// </summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Transform) return;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					object v = f.GetValue(from);
					if (ft.IsValueType || ft == typeof(string)) f.SetValue(to, v);
					else if (v is Object o) f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
					else if (v is System.Array arr && (typeof(Object).IsAssignableFrom(ft.GetElementType()) || ft.GetElementType().IsValueType || ft.GetElementType() == typeof(string))) {
						var copy = System.Array.CreateInstance(ft.GetElementType(), arr.Length);
						for (int i = 0; i < arr.Length; i++) {
							object e = arr.GetValue(i);
							copy.SetValue(e is Object eo && map.TryGetValue(eo, out Object em) ? em : e, i);
						}
						f.SetValue(to, copy);
					}
				}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}
	}
}
