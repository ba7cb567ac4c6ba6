// Stand-in for the engine (Unity): objects, components, the hierarchy and behaviours, called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool mDestroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed, bNull = ReferenceEquals(b, null) || b.mDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		internal Object CloneRaw() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object o) { Engine.Destroy(o, 0f); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Engine.Instantiate(original);
			Transform t = o is Component c ? c.transform : (o as GameObject)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	public class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsPlaceholder;
		internal bool mIsAsset;
		internal bool mKeepOnLoad;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			mIsAsset = asset || Engine.sMakingAssets > 0;
			transform = new Transform();
			transform.mGameObject = this;
			transform.name = name;
			mComponents.Add(transform);
			if (!mIsAsset) Engine.sRoots.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (mDestroyed || mIsAsset) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.mActiveSelf) return false;
				return true;
			}
		}
		[Obsolete] public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.OnHierarchyActiveChanged(this, now);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Engine.AddComponent(this, type, false); }
		public Component AddComponent(string typeName) { Type t = Engine.FindType(typeName); return t == null ? null : AddComponent(t); }

		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			// Unity returns null for a missing component. On a placeholder object, this instead
			// adds a component of the requested concrete type, fills its fields and returns it.
			if (mIsPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) return Engine.AddComponent(this, type, true);
			return null;
		}
		public T[] GetComponents<T>() where T : class { return mComponents.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() where T : class
		{
			foreach (GameObject go in Engine.Walk(this, false))
				foreach (Component c in go.mComponents) if (c is T t) return t;
			// Unity gives null when nothing matches, but a placeholder adds the component to
			// itself through GetComponent.
			return mIsPlaceholder ? GetComponent<T>() : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Engine.Walk(this, includeInactive))
				foreach (Component c in go.mComponents) if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour mb && !c.mDestroyed) found |= Engine.CallMethod(mb, method, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject root in Engine.sRoots.ToArray())
					if (root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts.Skip(1)));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public new string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponents<T>() where T : class { return mGameObject.GetComponents<T>(); }
		public void SendMessage(string method) { mGameObject.SendMessage(method); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		internal bool mAwoken, mStarted, mEnableCalled;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mGameObject != null && mGameObject.activeInHierarchy && mAwoken)
				{
					if (value) Engine.CallEnable(this); else Engine.CallDisable(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string method)
		{
			MethodInfo m = Engine.FindMethod(GetType(), method, null);
			if (m == null) { Debug.LogError("Coroutine " + method + " not found on " + GetType().Name); return null; }
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
		}

		public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set { SetParent(value); }
		}
		public void SetParent(Transform p)
		{
			if (mParent == p) return;
			bool was = gameObject.activeInHierarchy;
			if (mParent != null) mParent.mChildren.Remove(this); else Engine.sRoots.Remove(gameObject);
			mParent = p;
			if (p != null) { p.mChildren.Add(this); gameObject.mIsAsset = p.gameObject.mIsAsset; }
			else if (!gameObject.mIsAsset) Engine.sRoots.Add(gameObject);
			bool now = gameObject.activeInHierarchy;
			if (was != now) Engine.OnHierarchyActiveChanged(gameObject, now);
		}
		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.mChildren.FirstOrDefault(c => c.gameObject.name == part && !c.mDestroyed);
				if (next == null)
				{
					// Unity returns null for a missing child. Under a placeholder, the missing
					// path part is created as a new placeholder child and the walk goes on.
					if (!t.gameObject.mIsPlaceholder) return null;
					next = Engine.CreatePlaceholder(part, t, null).transform;
				}
				t = next;
			}
			return t;
		}
		[Obsolete] public Transform FindChild(string name) { return Find(name); }

		public Vector3 position
		{
			// Unity's world position passes through each parent's rotation and scale. Here it is
			// the sum of localPosition and every ancestor's localPosition, so it matches Unity
			// only under unrotated, unscaled parents.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			// Unity's setter sets the world rotation, while this one writes localRotation
			// directly, so under a rotated parent the value read back differs from the one set.
			set { localRotation = value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		/// <summary>
		/// The space argument is ignored and the turn is always about local axes, whereas Unity
		/// turns about world axes for Space.World.
		/// </summary>
		public void Rotate(Vector3 euler, Space space) { localRotation = localRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z, Space space) { Rotate(new Vector3(x, y, z), space); }
	}
}
