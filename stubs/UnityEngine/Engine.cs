// Stand-in for the Unity engine: the runtime behind the objects (frames, messages, coroutines, timers, destroy, instantiate, scenes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Plugins")]

namespace UnityEngine
{
	// A value that refers to objects by its own means (NGUI's EventDelegate): Instantiate asks it for its copy.
	internal interface IRemapped
	{
		object Remap(Func<Object, Object> map);
	}

	internal static class Engine
	{
		internal sealed class Timer
		{
			internal MonoBehaviour m_Owner;   // InvokeRepeating
			internal string m_Method;
			internal float m_Rate;
			internal Object m_Target;         // Destroy(obj, t)
			internal double m_Time;
		}

		internal static readonly List<GameObject> s_Objects = new List<GameObject>();        // every live object, scene and asset
		internal static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();       // every live behaviour, in creation order
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<Timer> s_Timers = new List<Timer>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		internal static readonly List<WWW> s_Requests = new List<WWW>();
		internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		internal static readonly List<string> s_OpenedUrls = new List<string>();
		internal static bool s_QuitRequested;
		internal static string s_PendingScene;
		internal static readonly List<AsyncOperation> s_PendingOperations = new List<AsyncOperation>();
		internal static bool s_InFrame;
		internal static int s_Frame;
		internal static int s_AssetDepth;     // > 0 while a prefab is built: new objects are assets
		internal static int s_Suspended;      // > 0 while a scene is built or a copy is made: Awake/OnEnable wait
		internal static event Action<string> s_SceneLoaded;

		internal static double Now
		{
			get { return s_Frame * (double)EngineHost.DeltaTime; }
		}

		// ---- messages ----

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		// The script's own method of that name, private ones too, most-derived first.
		internal static MethodInfo FindMethod(Type type, string name, bool withArgument)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods.TryGetValue(type, out methods))
				s_Methods[type] = methods = new Dictionary<string, MethodInfo>();
			string key = withArgument ? name + "/1" : name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int count = m.GetParameters().Length;
					if (count == 0 || (withArgument && count == 1))
					{
						found = m;
						if (count == (withArgument ? 1 : 0))
							break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(MonoBehaviour target, string name)
		{
			Call(target, name, null, false);
		}

		internal static void Call(MonoBehaviour target, string name, object argument, bool withArgument)
		{
			MethodInfo method = FindMethod(target.GetType(), name, withArgument);
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new object[] { argument } : null, null);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && (name == "Start" || withArgument))
					StartCoroutine(target, routine, null);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine("Exception: " + e);
		}

		// ---- active state ----

		// After the active state of go or of a parent changed: Awake, OnEnable, OnDisable as needed, over the whole subtree.
		internal static void Refresh(GameObject go)
		{
			if (s_Suspended > 0 || go.m_Destroyed)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null)
					RefreshBehaviour(b);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Refresh(child.m_GameObject);
		}

		internal static void RefreshBehaviour(Behaviour b)
		{
			if (s_Suspended > 0 || b.m_Destroyed)
				return;
			MonoBehaviour script = b as MonoBehaviour;
			bool active = b.m_GameObject.activeInHierarchy;
			if (active && !b.m_Awoken)
			{
				b.m_Awoken = true;
				if (script != null)
					Call(script, "Awake");
				if (b.m_Destroyed)
					return;
				active = b.m_GameObject.activeInHierarchy;
			}
			bool live = active && b.m_Enabled;
			if (live && !b.m_Live)
			{
				b.m_Live = true;
				if (script != null)
					Call(script, "OnEnable");
			}
			else if (!live && b.m_Live)
			{
				b.m_Live = false;
				if (script != null)
				{
					Call(script, "OnDisable");
					if (!b.m_GameObject.activeInHierarchy)
						StopAll(script);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (!owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (!more)
			{
				Stop(c);
				return;
			}
			object current = c.m_Routine.Current;
			c.m_Wait = current;
			c.m_YieldFrame = s_Frame;
			WaitForSeconds seconds = current as WaitForSeconds;
			if (seconds != null)
				c.m_ResumeTime = Now + seconds.m_Seconds;
			IEnumerator nested = current as IEnumerator;
			if (nested != null)
			{
				Coroutine child = new Coroutine { m_Owner = c.m_Owner, m_Routine = nested };
				c.m_Wait = child;
				s_Coroutines.Add(child);
				Advance(child);
			}
		}

		static bool Ready(Coroutine c)
		{
			object wait = c.m_Wait;
			if (wait is WaitForSeconds)
				return Now + 1e-6 >= c.m_ResumeTime;
			if (wait is Coroutine)
				return ((Coroutine)wait).m_Done;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).m_Done;
			return true;
		}

		internal static void Stop(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
		}

		static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (c.m_Owner == owner)
					Stop(c);
		}

		// ---- frames ----

		internal static void Step()
		{
			DestroyPending();
			foreach (WWW request in s_Requests.ToArray())
				if (request.Complete())
					s_Requests.Remove(request);
			s_Frame++;
			s_InFrame = true;
			try
			{
				Input.BeginFrame();
				foreach (Behaviour b in s_Behaviours.ToArray())
				{
					MonoBehaviour script = b as MonoBehaviour;
					if (script != null && b.m_Live && !b.m_Started && !b.m_Destroyed)
					{
						b.m_Started = true;
						Call(script, "Start");
					}
				}
				foreach (Behaviour b in s_Behaviours.ToArray())
				{
					if (!b.m_Live || b.m_Destroyed)
						continue;
					MonoBehaviour script = b as MonoBehaviour;
					if (script == null)
						b.EngineFrame();
					else if (b.m_Started)
						Call(script, "Update");
				}
				foreach (Coroutine c in s_Coroutines.ToArray())
				{
					if (c.m_Done)
						continue;
					if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.activeInHierarchy)
						Stop(c);
					else if (c.m_YieldFrame < s_Frame && Ready(c))
						Advance(c);
				}
				foreach (Timer t in s_Timers.ToArray())
				{
					if (Now + 1e-6 < t.m_Time || !s_Timers.Contains(t))
						continue;
					if ((object)t.m_Target != null)
					{
						s_Timers.Remove(t);
						Destroy(t.m_Target, 0f);
						continue;
					}
					if (t.m_Owner.m_Destroyed)
					{
						s_Timers.Remove(t);
						continue;
					}
					t.m_Time += t.m_Rate > 0f ? t.m_Rate : double.PositiveInfinity;
					if (t.m_Owner.m_GameObject.activeInHierarchy)
						Call(t.m_Owner, t.m_Method);
				}
				foreach (Behaviour b in s_Behaviours.ToArray())
				{
					MonoBehaviour script = b as MonoBehaviour;
					if (script != null && b.m_Live && b.m_Started && !b.m_Destroyed)
						Call(script, "LateUpdate");
				}
				DestroyPending();
				if (s_PendingScene != null)
				{
					string scene = s_PendingScene;
					s_PendingScene = null;
					LoadScene(scene);
				}
			}
			finally
			{
				Input.EndFrame();
				s_InFrame = false;
			}
		}

		// ---- scenes ----

		internal static void RequestScene(string name, AsyncOperation operation)
		{
			if (operation != null)
				s_PendingOperations.Add(operation);
			if (s_InFrame)
				s_PendingScene = name;
			else
				LoadScene(name);
		}

		internal static void LoadScene(string name)
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Asset && go.m_Transform.m_Parent == null && !go.m_DontDestroy)
					DestroyNow(go, true);
			Application.s_LoadedLevelName = name;
			Action build;
			if (s_Scenes.TryGetValue(name, out build))
			{
				s_Suspended++;
				try
				{
					build();
				}
				finally
				{
					s_Suspended--;
				}
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Asset && go.m_Transform.m_Parent == null)
						Refresh(go);
			}
			foreach (AsyncOperation operation in s_PendingOperations)
				operation.m_Done = true;
			s_PendingOperations.Clear();
			if (s_SceneLoaded != null)
				s_SceneLoaded(name);
		}

		internal static GameObject Prefab(string path)
		{
			GameObject prefab;
			if (s_Prefabs.TryGetValue(path, out prefab) && !Object.IsNull(prefab))
				return prefab;
			Func<GameObject> build;
			if (!s_PrefabBuilders.TryGetValue(path, out build))
				return null;
			s_AssetDepth++;
			try
			{
				prefab = build();
			}
			finally
			{
				s_AssetDepth--;
			}
			s_Prefabs[path] = prefab;
			return prefab;
		}

		// ---- find ----

		internal static Object[] FindObjects(Type type, bool first)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects)
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				else
					foreach (Component c in go.m_Components)
						if (type.IsInstanceOfType(c))
							found.Add(c);
				if (first && found.Count > 0)
					break;
			}
			// An array of the asked type, as in Unity (callers cast it to T[]).
			Object[] array = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(array);
			return array;
		}

		// ---- destroy ----

		internal static void Destroy(Object obj, float t)
		{
			if (Object.IsNull(obj))
				return;
			// As in Unity, always at the end of a frame (before the next one when called outside a frame, as a tap between
			// frames ends the last one): the scripts destroy children in index loops over childCount, which would skip
			// every other child if the first went at once.
			if (t > 0f)
				s_Timers.Add(new Timer { m_Target = obj, m_Time = Now + t });
			else if (!s_PendingDestroy.Contains(obj))
				s_PendingDestroy.Add(obj);
		}

		static void DestroyPending()
		{
			while (s_PendingDestroy.Count > 0)
			{
				Object[] pending = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in pending)
					DestroyNow(o, true);
			}
		}

		internal static void DestroyNow(Object obj, bool messages)
		{
			if (Object.IsNull(obj))
				return;
			GameObject go = obj as GameObject;
			Component component = obj as Component;
			if (go != null)
				DestroyObject(go, messages);
			else if (component is Transform)
				Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (component != null)
				DestroyComponents(new List<Component> { component }, messages);
			else
				obj.m_Destroyed = true;
		}

		static void DestroyObject(GameObject root, bool messages)
		{
			List<GameObject> objects = new List<GameObject>();
			Collect(root, objects);
			List<Component> components = new List<Component>();
			foreach (GameObject go in objects)
				components.AddRange(go.m_Components);
			DestroyComponents(components, messages);
			Transform parent = root.m_Transform.m_Parent;
			if (parent != null)
				parent.m_Children.Remove(root.m_Transform);
			foreach (GameObject go in objects)
			{
				go.m_Destroyed = true;
				s_Objects.Remove(go);
			}
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				Collect(child.m_GameObject, into);
		}

		static void DestroyComponents(List<Component> components, bool messages)
		{
			if (messages)
			{
				foreach (Component c in components)
				{
					Behaviour b = c as Behaviour;
					if (b != null && b.m_Live && !b.m_Destroyed)
					{
						b.m_Live = false;
						if (b is MonoBehaviour)
							Call((MonoBehaviour)b, "OnDisable");
					}
				}
				foreach (Component c in components)
				{
					MonoBehaviour script = c as MonoBehaviour;
					if (script != null && script.m_Awoken && !script.m_Destroyed)
						Call(script, "OnDestroy");
				}
			}
			foreach (Component c in components)
			{
				c.m_Destroyed = true;
				if (!(c is Transform))
					c.m_GameObject.m_Components.Remove(c);
				Behaviour b = c as Behaviour;
				if (b == null)
					continue;
				b.m_Live = false;
				s_Behaviours.Remove(b);
				MonoBehaviour script = b as MonoBehaviour;
				if (script != null)
				{
					StopAll(script);
					s_Timers.RemoveAll(t => t.m_Owner == script);
				}
			}
		}

		// ---- instantiate ----

		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (Object.IsNull(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if ((object)source == null && original is Component)
				source = ((Component)original).m_GameObject;
			if ((object)source == null)
			{
				Object copy = (Object)original.CloneMembers();
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			s_Suspended++;
			try
			{
				root = CloneTree(source, map);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if (from != null && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
						((Component)pair.Value).OnCloned();
					}
				}
				root.m_Name = source.m_Name + "(Clone)";
				root.m_Transform.m_LocalPosition = placed ? position : source.m_Transform.position;
				root.m_Transform.m_LocalRotation = placed ? rotation : source.m_Transform.rotation;
			}
			finally
			{
				s_Suspended--;
			}
			Refresh(root);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject();
			copy.m_Name = source.m_Name;
			copy.m_Tag = source.m_Tag;
			copy.m_ActiveSelf = source.m_ActiveSelf;
			map[source] = copy;
			foreach (Component c in source.m_Components)
			{
				Transform t = c as Transform;
				if (t != null)
				{
					copy.m_Transform.m_LocalPosition = t.m_LocalPosition;
					copy.m_Transform.m_LocalRotation = t.m_LocalRotation;
					copy.m_Transform.m_LocalScale = t.m_LocalScale;
					map[t] = copy.m_Transform;
					continue;
				}
				Component componentCopy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour)
					((Behaviour)componentCopy).m_Enabled = ((Behaviour)c).m_Enabled;
				copy.Attach(componentCopy);
				map[c] = componentCopy;
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				GameObject childCopy = CloneTree(child.m_GameObject, map);
				childCopy.m_Transform.m_Parent = copy.m_Transform;
				copy.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return copy;
		}

		// The fields of the script's own classes (public and private, every level), references into the copied
		// hierarchy pointed at the copies. Delegates and dictionaries are not copied (Unity does not serialize them).
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			IRemapped remapped = value as IRemapped;
			if (remapped != null)
				return remapped.Remap(x => (Object)Remap(x, map));
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++)
						copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		// ---- reset ----

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
					DestroyNow(go, false);
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Timers.Clear();
			s_PendingDestroy.Clear();
			s_Requests.Clear();
			s_Scenes.Clear();
			s_PrefabBuilders.Clear();
			s_Prefabs.Clear();
			s_OpenedUrls.Clear();
			s_QuitRequested = false;
			s_PendingScene = null;
			s_PendingOperations.Clear();
			s_Frame = 0;
			s_AssetDepth = 0;
			s_Suspended = 0;
			Application.s_LoadedLevelName = "";
			Input.Clear();
			Resources.Clear();
			PlayerPrefs.Load();
		}
	}
}
