// Stand-in for Unity's object model: Object (with its fake null), GameObject, Component, Transform,
// Behaviour and MonoBehaviour, Instantiate and Destroy. Only what the app calls, plus what the
// player needs to build scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.IsFakeNull();
			bool bNull = ReferenceEquals(b, null) || b.IsFakeNull();
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>A destroyed object, or a component made with new that no game object holds.</summary>
		internal virtual bool IsFakeNull() { return destroyed; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float delay) { Engine.Destroy(obj, delay); }
		public static void DontDestroyOnLoad(Object obj) { Engine.GameObjectOf(obj).transform.root.gameObject.keptOnLoad = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool keptOnLoad;
		Transform transform_;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components.Contains(typeof(RectTransform));
			transform_ = rect ? new RectTransform() : new Transform();
			transform_.gameObject_ = this;
			this.components.Add(transform_);
			Engine.Register(this);
			foreach (Type t in components) {
				if (t != typeof(RectTransform) && t != typeof(Transform)) {
					AddComponent(t);
				}
			}
		}

		public Transform transform { get { return transform_; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf_ && (transform_.parent == null || transform_.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf_ = value;
			if (value) {
				Engine.AwakeHierarchy(this);
			}
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject_ = this;
			components.Add(c);
			if (Engine.CanAwake(this)) {
				Engine.Awake(c);
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in Engine.Hierarchy(this)) {
				T c = g.GetComponent<T>();
				// The object itself counts even when inactive; Unity's overload without
				// includeInactive returns a component only from an active game object, the object
				// itself included.
				if (c != null && (g == this || g.activeInHierarchy)) {
					return c;
				}
			}
			return default(T);
		}
		/// <summary>
		/// Components on inactive children are included here; Unity's overload without
		/// includeInactive leaves them out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() { return Engine.Hierarchy(this).SelectMany(g => g.GetComponents<T>()).ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform_; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) {
					return c;
				}
			}
			return default(T);
		}

		public static GameObject Find(string name) { return Engine.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject gameObject_;

		public GameObject gameObject { get { return gameObject_; } }
		public Transform transform { get { return gameObject_ == null ? null : gameObject_.transform; } }
		public override string name
		{
			get { return gameObject_ == null ? "" : gameObject_.name; }
			set { if (gameObject_ != null) gameObject_.name = value; }
		}
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }

		internal override bool IsFakeNull() { return destroyed || gameObject_ == null || gameObject_.destroyed; }

		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject_.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject_.GetComponentInParent<T>(); }
	}

	public class Transform : Component
	{
		internal Transform parent_;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parent_; } set { SetParent(value, true); } }
		public Transform root { get { return parent_ == null ? this : parent_.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parent_ != null) {
				parent_.children.Remove(this);
			}
			parent_ = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
			// Only the world position is kept on reparenting; Unity also keeps world rotation and
			// scale when worldPositionStays is true.
			if (worldPositionStays) {
				position = world;
			}
		}
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		/// <summary>Rotation is kept as data only: children follow position and scale.</summary>
		public Vector3 TransformPoint(Vector3 p) { return position + Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 d = p - position;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
		/// <summary>
		/// Returns the direction unchanged; Unity rotates it by the transform's rotation.
		/// </summary>
		public Vector3 TransformDirection(Vector3 d) { return d; }

		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		/// <summary>
		/// Adds the z angle only and drops x and y; Unity's Rotate turns by all three Euler angles.
		/// </summary>
		public void Rotate(Vector3 euler) { localRotation.z += euler.z; }

		public Transform Find(string n)
		{
			// Only direct children match, by exact name; Unity also reads a name with slashes as a
			// path down the hierarchy.
			return children.FirstOrDefault(c => c.gameObject.name == n && !c.gameObject.destroyed);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: setting it calls nothing, while Unity's property calls OnEnable or
		/// OnDisable on a MonoBehaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal string methodName;
		internal object waiting;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Routine(methodName, 0);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}
		/// <summary>The coroutine method of that name (an overload that is no coroutine is passed over).</summary>
		MethodInfo Routine(string methodName, int parameters)
		{
			return GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First(x => x.Name == methodName && x.ReturnType == typeof(IEnumerator) && x.GetParameters().Length == parameters);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

}
