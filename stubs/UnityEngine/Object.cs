// Stand-in for the Unity engine's object model: Object (with Unity's null rule), GameObject, Component,
// Behaviour, MonoBehaviour and Transform, over a plain registry of live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Models Unity's objects over the Engine's registry: a GameObject built outside a template
	/// joins Engine.objects, components attach to one owner, and a destroyed object compares equal
	/// to null as in Unity.
	/// </summary>
	public class Object {
		string objectName;
		internal bool destroyed;

		public string name {
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : objectName; }
			set { if (this is Component c && c.gameObject != null) c.gameObject.name = value; else objectName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object x, Object y) {
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { if (obj) Engine.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.kept = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original) {
			if (original is GameObject go) return Engine.Clone(go);
			if (original is Component c) {
				int index = c.gameObject.components.IndexOf(c);
				return Engine.Clone(c.gameObject).components[index];
			}
			throw new ArgumentException("Instantiate: not a GameObject or Component");
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool kept;
		internal bool isTemplate;
		Transform ownTransform;

		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			isTemplate = Engine.buildingTemplate;
			ownTransform = new Transform();
			Attach(ownTransform);
			if (!isTemplate) Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !isTemplate && !destroyed; } }

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public void SetActive(bool value) {
			if (activeSelf == value) return;
			activeSelf = value;
			// Turning an object off calls nothing here, unlike Unity, which sends OnDisable to its
			// enabled behaviours.
			if (value && activeInHierarchy && live) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (live) Engine.Created(c);
			return c;
		}

		public Component GetComponent(Type type) {
			foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(string type) {
			foreach (var c in components) if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public Component GetComponentInChildren(Type type) {
			if (activeInHierarchy) {
				var own = GetComponent(type);
				if (own != null) return own;
			}
			foreach (var child in transform.children) {
				var found = child.gameObject.GetComponentInChildren(type);
				if (found != null) return found;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, true); }

		void SendMessage(string methodName, object value, bool hasValue) {
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (var c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					received |= Engine.Call(mb, methodName, hasValue ? new[] { value } : new object[0]);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) {
			// Matches the whole name only; Unity's Find also accepts a slash-separated path
			// through the hierarchy.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner?.transform; } }
		public string tag { get { return owner?.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner?.GetComponent(type); }
		public T GetComponent<T>() { return owner == null ? default(T) : owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner?.GetComponent(type); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value) return;
				isEnabled = value;
				// Only OnEnable is sent; disabling sends nothing here, unlike Unity, which calls
				// OnDisable.
				if (value && this is MonoBehaviour mb && mb.awoken && owner != null && owner.activeInHierarchy) Engine.Call(mb, "OnEnable", new object[0]);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName, object value) {
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 1).Invoke(this, new[] { value }));
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			// Adds the parent's position only, ignoring parent rotation and scale, which Unity
			// applies when mapping local to world space.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// The product of the scales up the hierarchy, as the colliders' bounds use it.
		public Vector3 lossyScale {
			get {
				Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Transform Find(string name) { return children.FirstOrDefault(c => c.gameObject.name == name && !c.destroyed); }

		// Turns about the vertical axis to face the point; the plain physics has no other rotation.
		public void LookAt(Vector3 worldPosition) {
			Vector3 d = worldPosition - position;
			if (Math.Abs(d.x) < 1e-6 && Math.Abs(d.z) < 1e-6) return;
			rotation = Quaternion.AroundY((float)(Math.Atan2(d.x, d.z) * 180 / Math.PI));
		}
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
		internal int steppedAt = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation {
		public bool allowSceneActivation = true;
		public bool isDone;
		internal string scene;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// The types are ignored here; Unity adds the required components when this one is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
