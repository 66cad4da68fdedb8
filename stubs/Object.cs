// Stand-in for the Unity 4 engine (UnityEngine): objects, components and the scene hierarchy.
// Only the members that src/ and the host call. It draws nothing; Engine.cs runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Object {
	string objectName;
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }

	public static Object Instantiate(Object original) {
		// A component passed here throws an invalid cast in this stub, unlike Unity, which copies
		// the component's GameObject and returns the copied component.
		Transform t = ((GameObject)original).transform;
		return Instantiate(original, t.position, t.rotation);
	}

	/// <summary>
	/// Copies the object, its components and its children into the scene, then wakes the copy.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject source = (GameObject)original;
		GameObject clone = source.Clone(null, position - source.transform.position);
		clone.name = source.name + "(Clone)";
		clone.transform.rotation = rotation;
		Engine.Log("created " + clone.name + " at " + Engine.Format(position));
		clone.Wake();
		return clone;
	}

	public static void Destroy(Object obj) {
		Destroy(obj, 0f);
	}

	/// <summary>
	/// The object goes at the end of the frame in which Time.time reaches t seconds from now.
	/// </summary>
	public static void Destroy(Object obj, float t) {
		if (obj != null) Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
	}

	public static void DestroyImmediate(Object obj) {
		if (obj != null) obj.Kill(true);
	}

	internal virtual void Kill(bool log) {
		destroyed = true;
	}

	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : (object)a == (object)b;
	}

	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	public static implicit operator bool(Object obj) {
		return obj != null;
	}

	public override bool Equals(object other) {
		return base.Equals(other);
	}

	public override int GetHashCode() {
		return base.GetHashCode();
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	internal bool prefab;
	bool active = true;
	public string tag = "Untagged";
	public int layer;
	public Transform transform { get; private set; }

	public GameObject(string name) : this(name, true) {
	}

	internal GameObject(string name, bool log) {
		this.name = name;
		transform = new Transform();
		transform.go = this;
		Engine.objects.Add(this);
		if (log && !Engine.building) Engine.Log("created " + name);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	public bool activeInHierarchy {
		get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
	}
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }

	internal string Path {
		get { return transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name; }
	}

	/// <summary>
	/// Deactivating ends the coroutines of this object and of its children.
	/// </summary>
	public void SetActive(bool value) {
		if (active == value) return;
		active = value;
		// No OnEnable or OnDisable is called here, unlike Unity, which calls them on the object's
		// enabled scripts.
		if (!value) StopRoutines();
		if (!Engine.building && !prefab) Engine.Log((value ? "shown " : "hidden ") + Path);
	}

	void StopRoutines() {
		foreach (Component c in components) {
			if (c is MonoBehaviour) ((MonoBehaviour)c).routines.Clear();
		}
		foreach (Transform child in transform.children) child.gameObject.StopRoutines();
	}

	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		c.go = this;
		components.Add(c);
		if (!Engine.building) Engine.Wake(c);
		return c;
	}

	public T GetComponent<T>() where T : Component {
		return (T)GetComponent(typeof(T));
	}

	public Component GetComponent(System.Type type) {
		foreach (Component c in components) {
			if (type.IsInstanceOfType(c)) return c;
		}
		return null;
	}

	/// <summary>
	/// Calls the named method on every component that has it, converting the argument to the
	/// parameter's type. No receiver is not an error.
	/// </summary>
	public void SendMessage(string methodName, object value) {
		// Unity's default RequireReceiver option logs an error when no component receives the
		// message.
		foreach (Component c in components.ToArray()) {
			MethodInfo m = Engine.Method(c.GetType(), methodName);
			if (m != null) Engine.Invoke(c, m, value);
		}
	}

	public static GameObject Find(string name) {
		foreach (GameObject go in Engine.objects) {
			// Only the bare name is compared, so a path such as "a/b" finds nothing here, unlike
			// Unity.
			if (go.name == name && go.activeInHierarchy) return go;
		}
		return null;
	}

	public static GameObject[] FindGameObjectsWithTag(string tag) {
		// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Engine.objects) {
			if (go.tag == tag && go.activeInHierarchy) found.Add(go);
		}
		return found.ToArray();
	}

	internal GameObject Clone(Transform parent, Vector3 shift) {
		GameObject clone = new GameObject(name, false);
		clone.tag = tag;
		clone.layer = layer;
		clone.active = active;
		clone.transform.parent = parent;
		clone.transform.position = transform.position + shift;
		clone.transform.rotation = transform.rotation;
		clone.transform.localScale = transform.localScale;
		foreach (Component c in components) clone.components.Add(c.CloneFor(clone));
		foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform, shift);
		return clone;
	}

	internal void Wake() {
		if (!activeInHierarchy) return;
		foreach (Component c in components.ToArray()) Engine.Wake(c);
		foreach (Transform child in transform.children.ToArray()) child.gameObject.Wake();
	}

	internal override void Kill(bool log) {
		if (destroyed) return;
		StopRoutines();
		destroyed = true;
		// No OnDisable or OnDestroy is called on the components, unlike Unity.
		foreach (Component c in components) c.destroyed = true;
		foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill(false);
		transform.parent = null;
		Engine.objects.Remove(this);
		if (log) Engine.Log("destroyed " + name);
	}
}

public class Component : Object {
	internal GameObject go;

	public GameObject gameObject { get { return go; } }
	public Transform transform { get { return go.transform; } }
	public override string name { get { return go.name; } set { go.name = value; } }
	public Camera camera { get { return go.camera; } }
	public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
	public Collider2D collider2D { get { return go.collider2D; } }
	public Renderer renderer { get { return go.renderer; } }
	public Animation animation { get { return go.animation; } }

	public T GetComponent<T>() where T : Component {
		return go.GetComponent<T>();
	}

	public Component GetComponent(System.Type type) {
		return go.GetComponent(type);
	}

	internal virtual Component CloneFor(GameObject owner) {
		Component c = (Component)MemberwiseClone();
		c.go = owner;
		return c;
	}

	internal override void Kill(bool log) {
		destroyed = true;
		go.components.Remove(this);
	}
}

public class Behaviour : Component {
	/// <summary>
	/// A plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's property.
	/// </summary>
	public bool enabled = true;
}

/// <summary>
/// Each transform keeps its own world position: moving a parent does not move its children.
/// </summary>
public class Transform : Component {
	public Vector3 position;
	public Vector3 localScale = new Vector3(1f, 1f, 1f);
	public Quaternion rotation = Quaternion.identity;
	internal List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
	}

	public int childCount { get { return children.Count; } }

	public Transform GetChild(int index) {
		return children[index];
	}

	public Transform FindChild(string name) {
		foreach (Transform child in children) {
			if (child.name == name) return child;
		}
		return null;
	}

	public void Rotate(float xAngle, float yAngle, float zAngle) {
		// Adding Euler angles differs from Unity, which multiplies the current rotation by the new
		// one in local space; the two agree only when every turn is about the z axis alone.
		rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(xAngle, yAngle, zAngle));
	}
}

public class MonoBehaviour : Behaviour {
	internal bool awoken, started;
	internal List<Routine> routines = new List<Routine>();

	/// <summary>
	/// Runs the coroutine at once up to its first yield.
	/// </summary>
	public void StartCoroutine(IEnumerator routine) {
		if (routine == null) return;
		Routine r = new Routine(routine);
		routines.Add(r);
		Resume(r);
	}

	public void StartCoroutine(string methodName) {
		StartCoroutine(methodName, null);
	}

	public void StartCoroutine(string methodName, object value) {
		StartCoroutine((IEnumerator)Engine.Invoke(this, Engine.Method(GetType(), methodName), value));
	}

	internal void Resume(Routine r) {
		bool more;
		try {
			more = r.body.MoveNext();
		} catch (System.Exception e) {
			Engine.Log("error: " + GetType().Name + ": " + e.Message);
			more = false;
		}
		if (!more) {
			routines.Remove(r);
			return;
		}
		r.wait = r.body.Current;
		r.frame = Engine.frame;
	}

	internal override Component CloneFor(GameObject owner) {
		MonoBehaviour c = (MonoBehaviour)base.CloneFor(owner);
		c.awoken = c.started = false;
		c.routines = new List<Routine>();
		return c;
	}
}

/// <summary>
/// A running coroutine: it resumes on a later frame, once its WaitForSeconds has passed or its
/// AsyncOperation is done.
/// </summary>
class Routine {
	internal IEnumerator body;
	internal object wait;
	internal int frame;

	internal Routine(IEnumerator body) {
		this.body = body;
	}

	internal bool Ready {
		get {
			if (frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait).until;
			if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
			return true;
		}
	}
}

public sealed class WaitForSeconds {
	internal float until;

	public WaitForSeconds(float seconds) {
		until = Time.time + seconds;
	}
}

}
