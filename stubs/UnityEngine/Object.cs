// Stands in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Messages and lifecycle methods are found by name, as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object {
	internal bool m_Destroyed;
	internal float m_DestroyAt = float.MaxValue;
	public virtual string name { get; set; }
	internal virtual bool Alive { get { return !m_Destroyed; } }
	static bool Live(Object o) { return !ReferenceEquals(o, null) && o.Alive; }
	public static implicit operator bool(Object o) { return Live(o); }
	public static bool operator ==(Object a, Object b) { return Live(a) || Live(b) ? ReferenceEquals(a, b) : true; }
	public static bool operator !=(Object a, Object b) { return !(a == b); }

	public static void Destroy(Object obj, float t = 0) { obj.m_DestroyAt = Time.time + t; }
	public static Object[] FindObjectsOfType(Type type) {
		List<Object> all = new List<Object>();
		// Only m_Components is searched, and the Transform is kept outside it, so asking for
		// Transform finds none here, unlike Unity.
		foreach (GameObject go in World.current.objects) { all.AddRange(go.m_Components.FindAll(type.IsInstanceOfType)); }
		return all.ToArray();
	}
	/// <summary>
	/// Does nothing here, while Unity keeps the object through scene loads.
	/// </summary>
	public static void DontDestroyOnLoad(Object target) { }
	public static Object Instantiate(Object original) {
		// The original must be a GameObject. Passing a Component throws InvalidCastException here,
		// while Unity clones that component's GameObject and returns the copied component.
		Transform t = ((GameObject)original).transform;
		return Instantiate(original, t.position, t.rotation);
	}
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject copy = Copy((GameObject)original, null);
		copy.name = original.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) { mb.Call("Awake"); }
		return copy;
	}
	static GameObject Copy(GameObject original, Transform parent) {
		GameObject go = new GameObject(original.name) { tag = original.tag };
		Transform from = original.transform, to = go.transform;
		to.parent = parent;
		to.localPosition = from.localPosition;
		to.localRotation = from.localRotation;
		to.localScale = from.localScale;
		foreach (Component c in original.m_Components) {
			Component n = (Component)Activator.CreateInstance(c.GetType());
			n.gameObject = go;
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
				if (t == typeof(MonoBehaviour)) { continue; }
				// Every field, private ones included, is copied by value. Lists, arrays and
				// references to objects inside the original hierarchy are therefore shared with
				// the original or still point at it. Unity copies only serialized fields,
				// deep-copies them and remaps in-hierarchy references to the clone.
				// MonoBehaviour's own fields are skipped, so each copy starts with no coroutines.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) { f.SetValue(n, f.GetValue(c)); }
			}
			go.m_Components.Add(n);
		}
		foreach (Transform child in from.m_Children) { Copy(child.gameObject, to); }
		return go;
	}
}

public sealed class GameObject : Object {
	internal World m_World;
	internal List<Component> m_Components = new List<Component>();
	public string tag = "Untagged";
	public Transform transform { get; private set; }

	public GameObject(string name) : this(name, World.current) { }
	internal GameObject(string name, World world) {
		this.name = name;
		transform = new Transform { gameObject = this };
		m_World = world;
		if (world != null) { world.objects.Add(this); }
	}

	public static GameObject Find(string name) { return World.current.objects.Find(go => go.name == name); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return World.current.objects.FindAll(go => go.tag == tag).ToArray(); }

	public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
	public Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		m_Components.Add(c);
		if (m_World != null && c is MonoBehaviour) { ((MonoBehaviour)c).Call("Awake"); }
		return c;
	}
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public T GetComponent<T>() {
		// The Transform is not in m_Components, so GetComponent<Transform>() returns null here,
		// while Unity returns the transform.
		foreach (Component c in m_Components) { if (c is T) { return (T)(object)c; } }
		return default(T);
	}
	public T[] GetComponents<T>() { return m_Components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }
	public T GetComponentInChildren<T>() {
		T[] all = GetComponentsInChildren<T>();
		return all.Length > 0 ? all[0] : default(T);
	}
	public T[] GetComponentsInChildren<T>() {
		List<T> all = new List<T>();
		foreach (GameObject go in Tree()) { all.AddRange(go.GetComponents<T>()); }
		return all.ToArray();
	}
	internal List<GameObject> Tree() {
		List<GameObject> all = new List<GameObject> { this };
		foreach (Transform child in transform.m_Children) { all.AddRange(child.gameObject.Tree()); }
		return all;
	}

	public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		Deliver(new List<GameObject> { this }, methodName, value, options);
	}
	public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		Deliver(Tree(), methodName, value, options);
	}
	static void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach (GameObject go in targets) {
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) { received |= mb.Call(methodName, value); }
		}
		if (!received && options == SendMessageOptions.RequireReceiver) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
	}

	// Ends the object and its children; they leave the world.
	internal void Remove() {
		foreach (Transform child in transform.m_Children.ToArray()) { child.gameObject.Remove(); }
		if (transform.parent != null) { transform.parent.m_Children.Remove(transform); }
		m_Destroyed = true;
		if (m_World != null) { m_World.objects.Remove(this); }
	}
}

public class Component : Object {
	public GameObject gameObject;
	internal override bool Alive { get { return gameObject.Alive; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
		gameObject.BroadcastMessage(methodName, value, options);
	}
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool m_Started;
	List<(IEnumerator routine, float wake, int frame)> m_Routines = new List<(IEnumerator, float, int)>();

	// Calls the method of that name, with the value when it takes one; false when there is none.
	internal bool Call(string methodName, object value = null) {
		MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) { return false; }
		try {
			m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
		} catch (TargetInvocationException e) {
			Debug.LogError(e.InnerException);
		}
		return true;
	}

	public void StartCoroutine(string methodName) {
		Step((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
	}
	void Step(IEnumerator routine) {
		try {
			if (!routine.MoveNext()) { return; }
		} catch (Exception e) {
			Debug.LogError(e);
			return;
		}
		// Anything yielded other than WaitForSeconds, such as a nested IEnumerator or
		// WaitForEndOfFrame, resumes on the next frame here. Unity waits for a nested coroutine to
		// finish.
		WaitForSeconds wait = routine.Current as WaitForSeconds;
		m_Routines.Add((routine, wait == null ? 0 : Time.time + wait.m_Seconds, World.s_Frame));
	}
	// Resumes, once a frame after Update, the coroutines that waited long enough, except those started this frame.
	internal void RunCoroutines() {
		foreach ((IEnumerator routine, float wake, int frame) r in m_Routines.ToArray()) {
			if (r.frame < World.s_Frame && Time.time >= r.wake) {
				m_Routines.Remove(r);
				Step(r.routine);
			}
		}
	}
}

public class Transform : Component {
	Transform m_Parent;
	internal List<Transform> m_Children = new List<Transform>();
	public Vector3 localPosition = Vector3.zero, localScale = Vector3.one;
	public Quaternion localRotation = Quaternion.identity;

	// Setting the parent keeps the world position, rotation and scale.
	public Transform parent {
		get { return m_Parent; }
		set {
			Vector3 p = position, s = lossyScale;
			Quaternion r = rotation;
			if (m_Parent != null) { m_Parent.m_Children.Remove(this); }
			m_Parent = value;
			if (value != null) { value.m_Children.Add(this); }
			position = p;
			rotation = r;
			Vector3 ps = value == null ? Vector3.one : value.lossyScale;
			localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
		}
	}
	Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }
	public Vector3 position {
		get { return m_Parent == null ? localPosition : m_Parent.localToWorldMatrix.MultiplyPoint3x4(localPosition); }
		set { localPosition = m_Parent == null ? value : m_Parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
	}
	public Quaternion rotation {
		get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
		set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
	}
	public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
	public Vector3 forward { get { return rotation * Vector3.forward; } }
	public Vector3 up { get { return rotation * Vector3.up; } }
	public Matrix4x4 localToWorldMatrix {
		get {
			Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
			return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
		}
	}
	public Matrix4x4 worldToLocalMatrix {
		get {
			Vector3 s = localScale;
			Matrix4x4 local = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1 / s.x, 1 / s.y, 1 / s.z))
				* Matrix4x4.TRS(Vector3.zero, Quaternion.Inverse(localRotation), Vector3.one) * Matrix4x4.TRS(-localPosition, Quaternion.identity, Vector3.one);
			return m_Parent == null ? local : local * m_Parent.worldToLocalMatrix;
		}
	}
	public Vector3 TransformPoint(Vector3 position) { return localToWorldMatrix.MultiplyPoint3x4(position); }
	public void Translate(Vector3 translation) { position += rotation * translation; }
	public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
	public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
}
