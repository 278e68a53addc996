// Stand-in for the Unity engine's player loop (UnityEngine): the scene's objects, the MonoBehaviour life cycle, coroutines, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs the scene one frame per Step. Each frame runs pending Start calls, then Update on
	/// started behaviours, then due coroutines, then due Invoke timers, and then, once the in-frame
	/// flag is cleared, due destroys and the input frame end. Life-cycle messages and
	/// SendMessage-style calls go by name through a cached reflection lookup. Methods that return
	/// IEnumerator become coroutines, each kept as a stack of nested enumerators. Instantiate
	/// copies an object tree and repoints the copies' references into the copy.
	/// </summary>
	public static class Engine
	{
		class Timer
		{
			public Object target;
			public string method;
			public float due;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Timer> invokes = new List<Timer>();
		static readonly List<Timer> destroys = new List<Timer>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool inFrame;

		// Exceptions thrown by game code during a frame are logged (as Unity does) and kept here for tests.
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.Advance(deltaTime);
			inFrame = true;
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && Runs(mb))
				{
					mb.started = true;
					Call(mb, "Start", null);
				}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && Runs(mb))
					Call(mb, "Update", null);
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.lastFrame != Time.frameCount && Time.time >= co.resumeTime && (co.waitFor == null || co.waitFor.done))
				{
					co.waitFor = null;
					Advance(co);
				}
			coroutines.RemoveAll(c => c.done);
			foreach (Timer t in invokes.ToArray())
				if (t.due <= Time.time)
				{
					invokes.Remove(t);
					if (t.target)
						Call((Component)t.target, t.method, null);
				}
			inFrame = false;
			foreach (Timer t in destroys.ToArray())
				if (t.due <= Time.time)
				{
					destroys.Remove(t);
					DestroyNow(t.target);
				}
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null)
					DestroyNow(g);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Errors.Clear();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.quitRequested = false;
		}

		public static void SendToAll(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in Behaviours())
				Call(mb, message, arg);
		}

		// A prefab (and its children) stays out of the scene: no life cycle, not found by Find; its copies are normal objects.
		// Mark it before adding its behaviours.
		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static bool InScene(GameObject go)
		{
			return !go.transform.root.gameObject.prefab;
		}

		internal static List<GameObject> SceneObjects()
		{
			return objects.FindAll(g => !g.destroyed && InScene(g));
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject g in SceneObjects())
				foreach (Component c in g.components)
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.go.isActive;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t))
						return t;
			return null;
		}

		// Life cycle

		internal static void Awaken(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed)
				return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null);
			}
			if (mb.enabled && !mb.destroyed && mb.go.isActive)
				Call(mb, "OnEnable", null);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (go.destroyed || !InScene(go))
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				if (go.isActive)
					Awaken(mb);
				else if (mb.awoken)
				{
					if (mb.enabled)
						Call(mb, "OnDisable", null);
					StopCoroutines(mb, null);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && mb.go.isActive && InScene(mb.go))
				Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
		}

		// Calling methods by name

		static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo mi;
			if (methods.TryGetValue((type, name), out mi))
				return mi;
			for (Type t = type; t != null && mi == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
					{
						mi = m;
						break;
					}
			methods[(type, name)] = mi;
			return mi;
		}

		internal static object CallMethod(Component c, string name, object arg, out bool found)
		{
			MethodInfo mi = FindMethod(c.GetType(), name);
			found = mi != null;
			if (mi == null)
				return null;
			try
			{
				return mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		// Calls a method by name; one that returns IEnumerator runs as a coroutine. Returns whether the method exists.
		internal static bool Call(Component c, string name, object arg)
		{
			bool found;
			IEnumerator routine = CallMethod(c, name, arg, out found) as IEnumerator;
			if (routine != null && c is MonoBehaviour mb)
				StartCoroutine(mb, routine, null);
			return found;
		}

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e);
		}

		// Coroutines and timers

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Fail(e);
					break;
				}
				if (!moved)
				{
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					co.stack.Push(nested);
					continue;
				}
				if (current is Coroutine finished && finished.done)
					continue;
				if (current is WaitForSeconds w)
					co.resumeTime = Time.time + w.seconds;
				else if (current is Coroutine other)
					co.waitFor = other;
				return;
			}
			co.done = true;
			foreach (Coroutine waiter in coroutines.ToArray())
				if (waiter.waitFor == co && !waiter.done)
				{
					waiter.waitFor = null;
					Advance(waiter);
				}
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && (methodName == null || co.methodName == methodName))
					co.done = true;
		}

		internal static void Invoke(MonoBehaviour mb, string methodName, float time)
		{
			invokes.Add(new Timer { target = mb, method = methodName, due = Time.time + time });
		}

		// Destroy

		internal static void Destroy(Object obj, float t)
		{
			if (!obj)
				return;
			// Unity always delays Destroy until after the current Update loop. Here, outside Step
			// and with no delay, the object is destroyed at once.
			if (t > 0f || inFrame)
				destroys.Add(new Timer { target = obj, due = Time.time + t });
			else
				DestroyNow(obj);
		}

		static void DestroyNow(Object obj)
		{
			// Destroying a Transform is silently ignored here, whereas Unity refuses it with an
			// error.
			if (!obj || obj is Transform)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					if (!(c is Transform))
						DestroyNow(c);
				go.transform.SetParentKeepLocal(null);
				go.transform.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component comp)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.awoken && InScene(mb.go))
				{
					if (mb.enabled && mb.go.isActive)
						Call(mb, "OnDisable", null);
					Call(mb, "OnDestroy", null);
					StopCoroutines(mb, null);
				}
				comp.go.components.Remove(comp);
			}
			obj.destroyed = true;
		}

		// Instantiate: copies the object tree; the copies' fields that point into the original tree point into the copy.

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component oc ? oc.go : original as GameObject;
			if (source == null)
			{
				Object asset = original.ShallowCopy();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
				copy.transform.position = position.Value;
			if (rotation.HasValue)
				copy.transform.rotation = rotation.Value;
			foreach (Object o in map.Values)
				if (o is Component c && !(c is Transform))
					Remap(c, map);
			Activate(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.isActive = source.isActive;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component cc = (Component)c.ShallowCopy();
				cc.go = copy;
				if (cc is MonoBehaviour mb)
					mb.awoken = mb.started = false;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParentKeepLocal(copy.transform);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			// Repoints every instance field, public or private, along with arrays and generic
			// lists. Unity's Instantiate handles only serialized fields.
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o)
						f.SetValue(c, MapRef(o, map));
					else if (v is Array a)
					{
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++)
							if (na.GetValue(i) is Object e)
								na.SetValue(MapRef(e, map), i);
						f.SetValue(c, na);
					}
					else if (v is IList list && v.GetType().IsGenericType)
					{
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list)
							nl.Add(e is Object eo ? MapRef(eo, map) : e);
						f.SetValue(c, nl);
					}
				}
		}

		static Object MapRef(Object o, Dictionary<Object, Object> map)
		{
			Object n;
			return map.TryGetValue(o, out n) ? n : o;
		}

		static void Activate(GameObject go)
		{
			if (go.isActive && InScene(go))
				foreach (Component c in go.components.ToArray())
					Awaken(c);
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}
	}
}
