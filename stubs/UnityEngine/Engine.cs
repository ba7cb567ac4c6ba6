// Stand-in for the engine (Unity): the frame loop, the lifecycle in the engine's order, coroutines,
// Invoke, SendMessage by reflection, scene loading through the host's table and the placeholder rule.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> sRoots = new List<GameObject>();
		internal static int sMakingAssets;
		static int sSuspendLifecycle;
		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float at)> sToDestroy = new List<(Object, float)>();
		static string sPendingLevel;
		static AsyncOperation sPendingAsync;
		static bool sInFrame;

		/// <summary>The host's scene table: a scene's name to what builds it.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>The host's list sizes: "Type.field" to the number of entries a scene object gets.</summary>
		public static Dictionary<string, int> ListSizes = new Dictionary<string, int>();
		public static string LoadedLevel { get; private set; }
		/// <summary>Called with the level that is left, while its objects still stand (the host prints its last frame).</summary>
		public static Action<string> LevelLeaving;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at; }

		/// <summary>Empties the world: every object, coroutine and timer, and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in AllObjects().ToList()) { go.mDestroyed = true; foreach (Component c in go.mComponents) c.mDestroyed = true; }
			sRoots.Clear(); sCoroutines.Clear(); sInvokes.Clear(); sToDestroy.Clear();
			sPendingLevel = null; sPendingAsync = null; LoadedLevel = null;
			Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; Time.frameCount = 0;
			Input.Clear(); Application.isQuitting = false;
		}

		// ---------------------------------------------------------------- the frame
		public static void Step(float dt)
		{
			sInFrame = true;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			List<MonoBehaviour> all = Behaviours().ToList();
			foreach (MonoBehaviour b in all)
				if (Live(b) && !b.mStarted)
				{
					b.mStarted = true;
					object r = Call(b, "Start", null);
					if (r is IEnumerator e) StartCoroutine(b, e);
				}
			// Unity runs FixedUpdate on its own fixed timestep, zero or several times a frame.
			// Here it runs exactly once per Step, before Update, and sees the frame's
			// Time.deltaTime.
			foreach (MonoBehaviour b in all) if (Live(b) && b.mStarted) Call(b, "FixedUpdate", null);
			foreach (MonoBehaviour b in all) if (Live(b) && b.mStarted) Call(b, "Update", null);
			RunCoroutines(false);
			RunInvokes();
			foreach (MonoBehaviour b in all) if (Live(b) && b.mStarted) Call(b, "LateUpdate", null);
			RunCoroutines(true);
			Input.EndFrame();
			FlushDestroy();
			sInFrame = false;
			if (sPendingAsync != null)
			{
				// Unity reports real loading progress. Here progress starts at zero, rises 0.3 a
				// Step and is capped at 0.9, reading 0.3, 0.6 and 0.9. With activation allowed,
				// the level loads at the end of the third Step; while activation is held, progress
				// stays at 0.9.
				sPendingAsync.progress = Math.Min(0.9f, sPendingAsync.progress + 0.3f);
				if (sPendingAsync.progress >= 0.9f && sPendingAsync.allowSceneActivation) { sPendingLevel = sPendingAsync.mLevel; sPendingAsync.progress = 1f; sPendingAsync.isDone = true; sPendingAsync = null; }
			}
			if (sPendingLevel != null) { string l = sPendingLevel; sPendingLevel = null; LoadLevelNow(l); }
		}

		/// <summary>Runs frames of the given length until the given seconds of game time have passed.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		static bool Live(Behaviour b) { return !b.mDestroyed && b.mEnabled && b.mGameObject.activeInHierarchy; }

		/// <summary>The scene's root objects.</summary>
		public static GameObject[] Roots() { return sRoots.Where(r => !r.mDestroyed).ToArray(); }
		internal static IEnumerable<GameObject> AllObjects() { return sRoots.ToArray().SelectMany(r => Walk(r, true)); }
		internal static IEnumerable<GameObject> Walk(GameObject go, bool includeInactive)
		{
			if (go.mDestroyed || (!includeInactive && !go.mActiveSelf)) yield break;
			yield return go;
			foreach (Transform c in go.transform.mChildren.ToArray())
				foreach (GameObject g in Walk(c.gameObject, includeInactive)) yield return g;
		}
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.mComponents.ToArray())
						if (c is MonoBehaviour mb) yield return mb;
		}

		// ---------------------------------------------------------------- reflection
		internal static MethodInfo FindMethod(Type t, string name, object arg)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
				MethodInfo best = ms.FirstOrDefault(m => m.GetParameters().Length == 1 && arg != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
					?? ms.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1))
					?? ms.FirstOrDefault();
				if (best != null) return best;
			}
			return null;
		}
		static object Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg);
			if (m == null) return null;
			return Invoke(b, m, arg);
		}
		static object Invoke(MonoBehaviour b, MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); return null; }
		}
		/// <summary>Calls a method by name as SendMessage does; true when the object has it.</summary>
		internal static bool CallMethod(MonoBehaviour b, string name, object arg, bool startCoroutine)
		{
			MethodInfo m = FindMethod(b.GetType(), name, arg);
			if (m == null) return false;
			object r = Invoke(b, m, arg);
			if (startCoroutine && r is IEnumerator e) StartCoroutine(b, e);
			return true;
		}
		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}

		// ---------------------------------------------------------------- lifecycle
		internal static Component AddComponent(GameObject go, Type type, bool fill)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = go;
			c.name = go.name;
			go.mComponents.Add(c);
			if (go.mIsPlaceholder && fill) FillFields(c, 0);
			if (sSuspendLifecycle == 0 && go.activeInHierarchy && c is Behaviour b) Wake(b);
			return c;
		}
		static void Wake(Behaviour b)
		{
			if (!b.mAwoken)
			{
				b.mAwoken = true;
				if (b is MonoBehaviour mb) Call(mb, "Awake", null);
			}
			if (b.mEnabled && !b.mDestroyed && b.mGameObject.activeInHierarchy) CallEnable(b);
		}
		internal static void CallEnable(Behaviour b)
		{
			if (b.mEnableCalled) return;
			b.mEnableCalled = true;
			if (b is MonoBehaviour mb) Call(mb, "OnEnable", null);
		}
		internal static void CallDisable(Behaviour b)
		{
			if (!b.mEnableCalled) return;
			b.mEnableCalled = false;
			if (b is MonoBehaviour mb) Call(mb, "OnDisable", null);
		}
		internal static void OnHierarchyActiveChanged(GameObject go, bool active)
		{
			if (sSuspendLifecycle > 0 || go.mIsAsset) return;
			// going inactive: the object and the descendants that were active under it
			foreach (GameObject g in (active ? Walk(go, false) : go.transform.mChildren.ToArray().SelectMany(c => Walk(c.gameObject, false)).Prepend(go)).ToList())
			{
				foreach (Component c in g.mComponents.ToArray())
					if (c is Behaviour b)
					{
						if (active) Wake(b);
						else { CallDisable(b); if (b is MonoBehaviour mb) StopCoroutines(mb); }
					}
			}
		}

		// ---------------------------------------------------------------- destroy
		internal static void Destroy(Object o, float t)
		{
			if (ReferenceEquals(o, null)) return;
			sToDestroy.Add((o, Time.time + t));
		}
		static void FlushDestroy()
		{
			foreach (var d in sToDestroy.ToArray())
				if (d.at <= Time.time + 1e-5f) { sToDestroy.Remove(d); DestroyNow(d.obj); }
		}
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.mDestroyed) return;
			// Unity refuses to destroy a Transform and logs an error, while here destroying one
			// takes its whole object down.
			if (o is Transform tr) o = tr.gameObject;
			if (o is GameObject go)
			{
				foreach (Transform c in go.transform.mChildren.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.mComponents.ToArray()) DestroyComponent(c);
				if (go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
				sRoots.Remove(go);
				go.mDestroyed = true;
			}
			else if (o is Component c) { DestroyComponent(c); c.mGameObject.mComponents.Remove(c); }
			else o.mDestroyed = true;
		}
		static void DestroyComponent(Component c)
		{
			if (c is Behaviour b)
			{
				if (b.mGameObject.activeInHierarchy) CallDisable(b);
				if (b is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					CancelInvoke(mb, null);
					if (b.mAwoken) Call(mb, "OnDestroy", null);
				}
			}
			c.mDestroyed = true;
		}

		// ---------------------------------------------------------------- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { mOwner = owner };
			co.mStack.Push(routine);
			sCoroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
				if (co.mOwner == owner) { co.mDone = true; sCoroutines.Remove(co); }
		}
		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in sCoroutines.ToArray())
			{
				if (co.mDone || co.mOwner.mDestroyed) { sCoroutines.Remove(co); co.mDone = true; continue; }
				if (co.mStartedFrame == Time.frameCount && !endOfFrame) continue;
				object w = co.mWait;
				// WaitForFixedUpdate matches none of the cases and falls to the last one, so it
				// resumes after Update like a null yield. Unity resumes it after the physics step.
				bool ready = w == null ? !endOfFrame
					: w is WaitForEndOfFrame ? endOfFrame
					: w is WaitForSeconds ws ? !endOfFrame && Time.time >= ws.mUntil - 1e-5f
					: w is Coroutine c ? c.mDone
					: w is AsyncOperation op ? op.isDone
					: w is WWW www ? www.isDone
					: !endOfFrame;
				if (ready) Advance(co);
			}
		}
		static void Advance(Coroutine co)
		{
			co.mStartedFrame = Time.frameCount;
			while (co.mStack.Count > 0)
			{
				IEnumerator top = co.mStack.Peek();
				if (!top.MoveNext()) { co.mStack.Pop(); continue; }
				object cur = top.Current;
				if (cur is IEnumerator nested) { co.mStack.Push(nested); continue; }
				if (cur is WaitForSeconds ws) ws.mUntil = Time.time + ws.mSeconds;
				co.mWait = cur;
				return;
			}
			co.mDone = true;
			sCoroutines.Remove(co);
		}

		// ---------------------------------------------------------------- Invoke
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			sInvokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + delay });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			sInvokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry i in sInvokes.OrderBy(x => x.at).ToArray())
			{
				if (!sInvokes.Contains(i) || i.at > Time.time + 1e-5f) continue;
				if (i.owner.mDestroyed) { sInvokes.Remove(i); continue; }
				sInvokes.Remove(i);
				CallMethod(i.owner, i.method, null, false);
			}
		}

		// ---------------------------------------------------------------- scenes
		internal static void LoadLevel(string name)
		{
			if (sInFrame) sPendingLevel = name; else LoadLevelNow(name);
		}
		internal static AsyncOperation LoadLevelAsync(string name)
		{
			sPendingAsync = new AsyncOperation { mLevel = name };
			return sPendingAsync;
		}
		static void LoadLevelNow(string name)
		{
			if (!Scenes.TryGetValue(name, out Action build)) { Debug.LogError("Level '" + name + "' is not in the scene table"); return; }
			if (LevelLeaving != null && LoadedLevel != null) LevelLeaving(LoadedLevel);
			foreach (GameObject go in sRoots.ToArray()) if (!go.mKeepOnLoad) DestroyNow(go);
			LoadedLevel = name;
			BuildScene(build);
		}
		/// <summary>Builds objects with the lifecycle held back, then wakes them as a loaded scene is woken.</summary>
		public static void BuildScene(Action build)
		{
			int before = sRoots.Count;
			sSuspendLifecycle++;
			try { build(); }
			finally { sSuspendLifecycle--; }
			foreach (GameObject root in sRoots.Skip(before).ToArray()) OnHierarchyActiveChanged(root, root.activeInHierarchy);
		}

		/// <summary>A scene object: carries the given components, and its engine-typed public fields are filled with placeholders.</summary>
		public static GameObject CreateSceneObject(string name, params Type[] components)
		{
			GameObject go = new GameObject(name) { mIsPlaceholder = true };
			foreach (Type t in components) AddComponent(go, t, true);
			return go;
		}

		internal static GameObject CreatePlaceholder(string name, Transform parent, Type component)
		{
			GameObject go = new GameObject(name, parent != null && parent.gameObject.mIsAsset) { mIsPlaceholder = true };
			if (parent != null) go.transform.SetParent(parent);
			if (component != null && component != typeof(GameObject) && component != typeof(Transform)) AddComponent(go, component, true);
			return go;
		}

		static bool IsEngineType(Type t) { return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour)); }

		static void FillFields(Component c, int depth)
		{
			if (depth > 8) return;
			// Unity takes a scene object's references from the saved scene. Here a public
			// engine-typed field that is null or destroyed, and not hidden, non-serialized or
			// read-only, gets a placeholder. A field keyed in ListSizes as short type name plus
			// field gets that many entries, so "Menu.items" set to 3 gives placeholders named
			// items0, items1 and items2.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsDefined(typeof(HideInInspector), true) || f.IsNotSerialized || f.IsInitOnly) continue;
				Type ft = f.FieldType;
				object cur = f.GetValue(c);
				if (IsEngineType(ft))
				{
					if (cur is Object o && o) continue;
					f.SetValue(c, PlaceholderValue(c, f.Name, ft));
				}
				else if (ListSizes.TryGetValue(c.GetType().Name + "." + f.Name, out int n))
				{
					Type et = ft.IsArray ? ft.GetElementType() : ft.IsGenericType ? ft.GetGenericArguments()[0] : typeof(object);
					IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)(cur ?? Activator.CreateInstance(ft));
					for (int i = 0; i < n; i++)
					{
						object v = IsEngineType(et) ? PlaceholderValue(c, f.Name + i, et) : et.IsValueType ? Activator.CreateInstance(et) : null;
						if (ft.IsArray) list[i] = v; else if (i < list.Count) list[i] = v; else list.Add(v);
					}
					f.SetValue(c, list);
				}
			}
		}
		static object PlaceholderValue(Component owner, string name, Type t)
		{
			// A field whose type an ancestor already carries points at that ancestor's component.
			if (t != typeof(GameObject) && t != typeof(Transform))
				for (Transform p = owner.transform; p != null; p = p.mParent)
					foreach (Component pc in p.gameObject.mComponents)
						if (pc.GetType() == t) return pc;
			GameObject go = CreatePlaceholder(name, owner.transform, t);
			if (t == typeof(GameObject)) return go;
			if (t == typeof(Transform)) return go.transform;
			return go.GetComponent(t);
		}

		// ---------------------------------------------------------------- Instantiate
		internal static Object Instantiate(Object original)
		{
			GameObject src = original is Component c ? c.gameObject : original as GameObject;
			if (src == null) return original.CloneRaw();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			sSuspendLifecycle++;
			GameObject copy;
			try { copy = CloneTree(src, null, map); }
			finally { sSuspendLifecycle--; }
			foreach (Object o in map.Values)
				if (o is Component comp && !(o is Transform))
					foreach (FieldInfo f in AllFields(comp.GetType()))
						if (f.GetValue(comp) is Object r && map.TryGetValue(r, out Object nr)) f.SetValue(comp, nr);
			if (copy.activeInHierarchy) OnHierarchyActiveChanged(copy, true);
			return original is Component oc ? map[oc] : copy;
		}
		static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (typeof(Object).IsAssignableFrom(f.FieldType)) yield return f;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? src.name + "(Clone)" : src.name)
			{ mIsPlaceholder = src.mIsPlaceholder, layer = src.layer, mActiveSelf = src.mActiveSelf };
			if (parent != null) go.transform.SetParent(parent);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localRotation = src.transform.localRotation;
			map[src] = go; map[src.transform] = go.transform;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				// MemberwiseClone copies every field, private and non-serialized ones too, and the
				// copy shares its lists and arrays with the source. Unity's Instantiate copies
				// only serialized data, into new lists, so references inside such lists here still
				// lead to the source.
				Component n = (Component)c.CloneRaw();
				n.mGameObject = go;
				if (n is Behaviour b) { b.mAwoken = b.mStarted = b.mEnableCalled = false; }
				go.mComponents.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform.mChildren.ToArray()) CloneTree(ch.gameObject, go.transform, map);
			return go;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal object mWait;
		internal bool mDone;
		internal int mStartedFrame;
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds, mUntil;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string mLevel;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}
}
