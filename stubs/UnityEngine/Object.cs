// Stand-in for the Unity engine (not rebuilt): objects, components, the component lifecycle and
// scene membership, as the game's scripts use them. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int instanceId = ++lastId;
		internal bool isDestroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.isDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.isDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && isDestroyed; }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name; }

		public static T Instantiate<T>(T original) where T : Object
		{
			Transform source = original is GameObject g ? g.transform : ((Component)(Object)original).transform;
			return Instantiate(original, source.position, source.rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject root = original is GameObject g ? g : ((Component)(Object)original).gameObject;
			GameObject copy = Cloner.Clone(root, position, rotation);
			if (original is GameObject) return (T)(Object)copy;
			return (T)(Object)copy.GetComponent(original.GetType());
		}

		public static void Destroy(Object obj) { if (obj != null) Host.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.transform.root.gameObject.keepOnLoad = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag that
		/// is not defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool isRect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			transform = (Transform)Attach(isRect ? typeof(RectTransform) : typeof(Transform));
			Host.roots.Add(this);
			foreach (Type type in components)
				if (type != typeof(RectTransform)) AddComponent(type);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			Serialization.FillDefaults(c);
			if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach(type);
			if (!Host.loading && activeInHierarchy) Lifecycle.Wake(c);
			return c;
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (isDestroyed || active == value) return;
			bool before = activeInHierarchy;
			active = value;
			if (Host.loading) return;
			bool after = activeInHierarchy;
			if (!before && after) Lifecycle.Activate(this);
			else if (before && !after) Lifecycle.Deactivate(this);
		}

		public bool CompareTag(string value) { return tag == value; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) if (c is T t) found.Add(t);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
		}

		public T GetComponentInParent<T>()
		{
			// Inactive objects up the chain are searched too in this stub, while Unity's
			// GetComponentInParent skips inactive objects unless asked to include them.
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			// Only a whole-name match is found here, while Unity also accepts a slash-separated
			// path of parent and child names, which finds nothing in this stub unless one object
			// bears that exact name.
			foreach (GameObject go in Host.AllActive()) if (go.name == name) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			foreach (GameObject go in Host.AllActive()) if (go.tag == tag) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public bool CompareTag(string value) { return owner.tag == value; }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb && !Host.loading && !isDestroyed) Lifecycle.Refresh(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awakened, live, started;

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = Messages.Find(GetType(), methodName);
			if (method == null) { Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called."); return; }
			Host.invokes.Add(new Host.PendingInvoke { owner = this, method = method, time = Time.time + time, order = Host.invokeOrder++ });
		}

		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.method.Name == methodName); }
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object)this); }
		public bool IsInvoking(string methodName) { return Host.invokes.Exists(i => i.owner == (object)this && i.method.Name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Messages.Find(GetType(), methodName);
			// A name with no matching method makes this throw a null reference exception, whereas
			// Unity logs an error that the coroutine couldn't be started.
			return Coroutine.Start(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in Host.coroutines) if (c.owner == (object)this && c.methodName == methodName) c.stopped = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Host.coroutines) if (c.routine == routine) c.stopped = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == (object)this) c.stopped = true; }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove(this);
			else Host.roots.Remove(gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else Host.roots.Add(gameObject);
			if (worldPositionStays)
			{
				rotation = worldRotation;
				position = worldPosition;
				Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
			if (Host.loading) return;
			bool isActive = gameObject.activeInHierarchy;
			if (!wasActive && isActive) Lifecycle.Activate(gameObject);
			else if (wasActive && !isActive) Lifecycle.Deactivate(gameObject);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Transform Find(string childName)
		{
			// Only direct children are matched by exact name here, while Unity's Transform.Find
			// also follows a slash-separated path down to deeper descendants.
			foreach (Transform child in children) if (child.name == childName) return child;
			return null;
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 parentScale = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(parentScale.x * localScale.x, parentScale.y * localScale.y, parentScale.z * localScale.z);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
			set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 scaled = new Vector3(point.x * lossyScale.x, point.y * lossyScale.y, point.z * lossyScale.z);
			return position + rotation * scaled;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 scale = lossyScale;
			return new Vector3(Divide(local.x, scale.x), Divide(local.y, scale.y), Divide(local.z, scale.z));
		}

		/// <summary>A flat scale (2D code often sets z to 0) keeps that axis at 0 rather than infinite.</summary>
		static float Divide(float value, float scale) { return scale == 0 ? 0 : value / scale; }

		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}

	public class RectTransform : Transform
	{
	}

	/// <summary>Calls the engine messages (Awake, OnEnable, Start, ...) found by name, as Unity does.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && (m.GetParameters().Length == 0 || name.StartsWith("OnTrigger"))) { found = m; break; }
				}
				if (found != null) break;
			}
			cache[(type, name)] = found;
			return found;
		}

		public static void Send(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo method = Find(target.GetType(), name);
			if (method != null) Call(target, method, args);
		}

		public static object Call(object target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}

	internal static class Lifecycle
	{
		public static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.isDestroyed) return;
			if (!mb.awakened)
			{
				mb.awakened = true;
				Messages.Send(mb, "Awake");
			}
			Refresh(mb);
		}

		public static void Refresh(MonoBehaviour mb)
		{
			bool shouldLive = mb.awakened && mb.enabled && !mb.isDestroyed && mb.gameObject.activeInHierarchy;
			if (shouldLive && !mb.live)
			{
				mb.live = true;
				Messages.Send(mb, "OnEnable");
			}
			else if (!shouldLive && mb.live)
			{
				mb.live = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		public static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				Wake(c);
			}
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.gameObject);
		}

		public static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					Refresh(mb);
					foreach (Coroutine routine in Host.coroutines) if (routine.owner == (object)mb) routine.stopped = true;
				}
			}
			Physics2D.Forget(go);
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.gameObject);
		}

		public static void Destroy(GameObject go)
		{
			if (go.isDestroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.isDestroyed = true;
			Transform parent = go.transform.parent;
			if (parent != null) parent.children.Remove(go.transform);
			else Host.roots.Remove(go);
		}

		public static void DestroyComponent(Component c)
		{
			if (c.isDestroyed) return;
			if (c is MonoBehaviour mb)
			{
				if (mb.live) { mb.live = false; Messages.Send(mb, "OnDisable"); }
				Host.invokes.RemoveAll(i => i.owner == (object)mb);
				foreach (Coroutine routine in Host.coroutines) if (routine.owner == (object)mb) routine.stopped = true;
			}
			c.isDestroyed = true;
		}
	}
}
