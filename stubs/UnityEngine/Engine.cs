// Stand-in for the Unity player's core loop (no Unity counterpart the game calls directly): it holds the scene,
// runs the life cycle (Awake, OnEnable, Start, Update, LateUpdate, OnDisable), coroutines, deferred Destroy,
// Instantiate, level loading through the levels the host registers, and Resources prefabs the host registers.
// The host program (player/) calls Step() once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static TextWriter Output = Console.Out;
		public static int frameCount;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
		static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<Object>> prefabBuilders = new Dictionary<string, Func<Object>>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<(string name, bool additive, AsyncOperation op)> pendingLoads = new List<(string, bool, AsyncOperation)>();
		static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
		static int deferDepth;
		internal static bool buildingAsset;

		public static void RegisterLevel(string name, Action build) => levels[name] = build;
		public static IEnumerable<string> Levels => levels.Keys;
		public static void RegisterPrefab(string name, Func<Object> build) => prefabBuilders[name] = build;

		internal static Object LoadPrefab(string name)
		{
			if (prefabs.TryGetValue(name, out Object p) && p) return p;
			if (!prefabBuilders.TryGetValue(name, out Func<Object> build)) return null;
			bool was = buildingAsset;
			buildingAsset = true;
			try { p = build(); } finally { buildingAsset = was; }
			if (p) p.name = name;
			return prefabs[name] = p;
		}

		/// <summary>Empties the scene and the clock, as a new start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) DestroyNow(go);
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); destroys.Clear(); pendingLoads.Clear(); pendingAwake.Clear();
			prefabs.Clear();
			Physics.Reset();
			Time.Reset();
			Random.rng = new System.Random(1);
			Input.touches = new Touch[0];
			Application.loadedLevelName = "";
			frameCount = 0;
			deferDepth = 0;
		}

		internal static void Print(string line) { Output.WriteLine(line); Output.Flush(); }

		internal static void Register(GameObject go) { go.inScene = true; scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() => scene.Where(g => !g.destroyed).ToArray();

		// ---- life cycle ----
		internal static void ComponentAdded(Component c)
		{
			if (c is not MonoBehaviour mb || c.gameObject.isAsset) return;
			behaviours.Add(mb);
			if (deferDepth > 0) pendingAwake.Add(mb);
			else if (mb.gameObject.activeSelf) AwakeAndEnable(mb);
		}

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (mb.destroyed || !mb.gameObject.activeSelf) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMessage(mb, "Awake", null);
			}
			if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeSelf)
			{
				mb.onEnableCalled = true;
				CallMessage(mb, "OnEnable", null);
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.onEnableCalled) return;
			mb.onEnableCalled = false;
			CallMessage(mb, "OnDisable", null);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.isAsset || deferDepth > 0 && go.components.Exists(c => pendingAwake.Contains(c as MonoBehaviour))) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is not MonoBehaviour mb) continue;
				if (go.activeSelf) AwakeAndEnable(mb);
				else Disable(mb);
			}
			if (!go.activeSelf) coroutines.RemoveAll(co => co.owner.gameObject == go);
			Physics.ActiveChanged(go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !mb.gameObject.activeSelf) return;
			if (mb.enabled) AwakeAndEnable(mb);
			else Disable(mb);
		}

		static void BeginDefer() => deferDepth++;
		static void EndDefer()
		{
			if (--deferDepth > 0) return;
			MonoBehaviour[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (MonoBehaviour mb in list)
			{
				if (mb.destroyed || !mb.gameObject.activeSelf) continue;
				if (!mb.awoken) { mb.awoken = true; CallMessage(mb, "Awake", null); }
			}
			foreach (MonoBehaviour mb in list) AwakeAndEnable(mb);
		}

		// ---- reflection helpers ----
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		/// <summary>Calls a method by name on a behaviour, as Unity's messages do; an IEnumerator result runs as a coroutine.</summary>
		internal static bool CallMessage(MonoBehaviour mb, string name, object value)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); return true; }
			if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			return true;
		}

		internal static void LogException(Exception e) => Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines.Where(c => c.owner == (object)owner && (methodName == null || c.methodName == methodName)).ToArray())
				Finish(co);
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		static void Advance(Coroutine co)
		{
			if (co.done) return;
			if (co.owner.destroyed || !co.owner.gameObject.activeSelf) { Finish(co); return; }
			co.lastFrame = frameCount;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more) { Finish(co); return; }
			object y = co.routine.Current;
			co.wait = y;
			if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			else if (y is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested, null);
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || co.lastFrame == frameCount) return false;
			// Any other yielded value, such as WaitForFixedUpdate or null, resumes on the next
			// frame; Unity holds WaitForFixedUpdate until after the next physics step.
			return co.wait switch
			{
				WaitForSeconds _ => Time.time >= co.resumeAt - 1e-4f,
				Coroutine inner => inner.done,
				AsyncOperation op => op.isDone,
				_ => true
			};
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && Ready(co, endOfFrame)) Advance(co);
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.time + t));

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.ChildList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.SetParentKeepLocal(null);
				go.destroyed = true;
				scene.Remove(go);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		/// <summary>
		/// Only OnDisable is sent here; Unity also sends OnDestroy to a destroyed script whose
		/// object was active.
		/// </summary>
		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.gameObject.activeSelf) Disable(mb);
				coroutines.RemoveAll(co => co.owner == (object)mb);
				behaviours.Remove(mb);
			}
			if (c is Collider col) Physics.Removed(col);
			c.destroyed = true;
		}

		// ---- instantiate ----
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginDefer();
			GameObject copy;
			bool was = buildingAsset;
			buildingAsset = false;
			try
			{
				copy = CloneHierarchy(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component src) Serializer.CopyFields(src, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				copy.transform.localPosition = position ?? source.transform.position;
				copy.transform.localRotation = rotation ?? source.transform.rotation;
			}
			finally { buildingAsset = was; EndDefer(); }
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.active = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Component n in copy.components.ToArray()) if (n is not Transform) ComponentAdded(n);
			foreach (Transform child in source.transform.ChildList())
			{
				GameObject c = CloneHierarchy(child.gameObject, map);
				c.transform.SetParentKeepLocal(copy.transform);
				c.transform.localPosition = child.localPosition;
				c.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		// ---- levels ----
		internal static AsyncOperation RequestLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			pendingLoads.Add((name, additive, op));
			return op;
		}

		/// <summary>Loads a registered level at once (the host's first level).</summary>
		public static void LoadLevelNow(string name, bool additive)
		{
			if (!levels.TryGetValue(name, out Action build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in scene.ToArray())
					if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
				destroys.RemoveAll(d => d.obj.destroyed);
				Application.loadedLevelName = name;
				Time.levelLoadTime = Time.time;
			}
			Print((additive ? "[scene] added " : "[scene] loaded ") + name);
			BeginDefer();
			try { build(); }
			finally { EndDefer(); }
		}

		// ---- the frame ----
		/// <summary>Runs one frame of the game.</summary>
		public static void Step()
		{
			frameCount++;
			// Each frame here lasts exactly FrameTime and steps physics once; Unity steps physics
			// at its own fixed rate, zero or more times a frame.
			Time.Advance(FrameTime);
			Physics.Step(Time.deltaTime);
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				if (mb.started || mb.destroyed || !mb.awoken || !mb.enabled || !mb.gameObject.activeSelf) continue;
				mb.started = true;
				CallMessage(mb, "Start", null);
			}
			CallAll("Update");
			RunCoroutines(false);
			Animation.StepAll(Time.deltaTime);
			AudioSource.StepAll(Time.deltaTime);
			CallAll("LateUpdate");
			RunCoroutines(true);
			foreach (var d in destroys.ToArray())
				if (d.at <= Time.time + 1e-4f) { destroys.Remove(d); if (!d.obj.destroyed) DestroyNow(d.obj); }
			foreach (var load in pendingLoads.ToArray())
			{
				pendingLoads.Remove(load);
				LoadLevelNow(load.name, load.additive);
				load.op.isDone = true;
			}
		}

		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeSelf && FindMethod(mb.GetType(), message) != null)
					CallMessage(mb, message, null);
		}

		public static IEnumerable<T> All<T>() where T : Component =>
			SceneObjects().SelectMany(g => g.components.OfType<T>()).Where(c => !c.destroyed).ToArray();
	}

	/// <summary>Copies what Unity serializes from one component to its clone, pointing references inside the copy at the copy.</summary>
	static class Serializer
	{
		static readonly HashSet<string> engineOwned = new HashSet<string> { "go", "destroyed", "awoken", "started", "onEnableCalled", "parentT", "children", "id" };

		internal static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Assembly == typeof(Object).Assembly;
					if (f.IsInitOnly || engine && engineOwned.Contains(f.Name)) continue;
					if (!engine && !Serialized(f)) continue;
					f.SetValue(dst, Copy(f.GetValue(src), map, 0, engine));
				}
			if (src is Animation a) ((Animation)dst).CopyStates(a);
		}

		static bool Serialized(FieldInfo f) =>
			(f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField), false)) && SerializableType(f.FieldType);

		static bool SerializableType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && SerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth, bool engine)
		{
			switch (v)
			{
				// A null field of a serializable class type stays null in the copy; Unity gives
				// such a field a new default object of that class.
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object r) ? r : o;
				case string _: return v;
				case System.Array a when !engine || a.GetType().GetElementType().IsSubclassOf(typeof(Object)):
					System.Array na = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1, engine), i);
					return na;
				case IList l when !engine && v.GetType().IsGenericType:
					IList nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(Copy(e, map, depth + 1, engine));
					return nl;
			}
			Type t = v.GetType();
			if (engine || t.IsValueType || depth > 7 || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object copy = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f)) f.SetValue(copy, Copy(f.GetValue(v), map, depth + 1, false));
			return copy;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The type is ignored in this stub, so adding a component never adds the one it requires, as
	/// Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
