// Stand-in for the Unity engine: the player loop and the hooks a host or a test drives it with (not part of Unity's API).
// Per frame: the Destroy queue of what was destroyed between frames, Start for new behaviours, Update, Invoke timers, coroutines, OnGUI, input end of frame, then the Destroy queue.
// Messages (Awake, OnEnable, Start, Update, ...) are found by reflection, private ones too, as Unity does; an exception
// thrown by one is printed to Console.Error and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// Length of one frame in seconds (unscaled).
		public static float FrameTime = 1f / 30f;

		// Overrides for the environment settings (UNITY_PREFS_DIR, UNITY_HOSTS, UNITY_INTERNET, UNITY_LOCATION, ...).
		public static readonly Dictionary<string, string> Settings = new Dictionary<string, string>();

		class InvokeTimer
		{
			public MonoBehaviour owner;
			public string method;
			public double at;
		}

		static readonly List<GameObject> s_GameObjects = new List<GameObject>();
		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		// found message methods, by parameter count (0 or 1), type and name
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>>[] s_Methods = { new Dictionary<Type, Dictionary<string, MethodInfo>>(), new Dictionary<Type, Dictionary<string, MethodInfo>>() };
		static List<Behaviour> s_Pending = new List<Behaviour>();
		static int s_Building;
		static bool s_InFrame;
		static string s_SceneToLoad;
		static bool s_QuitPending;
		static bool s_QuitSent;

		// ---- settings ----

		public static string Setting(string name)
		{
			string value;
			if (Settings.TryGetValue(name, out value))
				return value;
			return Environment.GetEnvironmentVariable(name);
		}

		// ---- running frames ----

		public static void Frame()
		{
			s_InFrame = true;
			try
			{
				Time.BeginFrame(FrameTime);
				// what a scene load or a command destroyed since the last frame goes before any Start
				FlushDestroyQueue();

				for (int i = 0; i < s_Behaviours.Count; i++)
				{
					Behaviour b = s_Behaviours[i];
					if (b.m_Running && !b.m_Started && !b.m_Destroyed)
					{
						b.m_Started = true;
						Call(b, "Start");
					}
				}

				// as Unity's update list: a behaviour enabled during this pass gets its first Update next frame
				List<Behaviour> updating = s_Behaviours.FindAll(delegate(Behaviour b) { return b.m_Running && b.m_Started; });
				foreach (Behaviour b in updating)
				{
					if (b.m_Running && !b.m_Destroyed)
						Call(b, "Update");
				}

				RunInvokes();
				RunCoroutines();

				GUI.NewFrame();
				int count = s_Behaviours.Count;
				for (int i = 0; i < count; i++)
				{
					Behaviour b = s_Behaviours[i];
					if (b.m_Running && b.m_Started && !b.m_Destroyed)
						Call(b, "OnGUI");
				}

				Input.EndFrame();
				FlushDestroyQueue();
			}
			finally
			{
				s_InFrame = false;
			}

			s_GameObjects.RemoveAll(IsDestroyed);
			s_Behaviours.RemoveAll(IsDestroyed);

			if (s_QuitPending)
			{
				s_QuitPending = false;
				Quit();
			}
			if (s_SceneToLoad != null)
			{
				string scene = s_SceneToLoad;
				s_SceneToLoad = null;
				LoadScene(scene);
			}
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		// Runs frames until at least the given unscaled seconds have passed.
		public static void Wait(float seconds)
		{
			double end = Time.s_UnscaledTime + seconds - 1e-6;
			while (Time.s_UnscaledTime < end)
				Frame();
		}

		static bool IsDestroyed(Object o)
		{
			return o.m_Destroyed;
		}

		// ---- scenes and prefabs ----

		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		// Destroys the root objects not marked DontDestroyOnLoad, then runs the scene's builder.
		// Called during a frame (Application.LoadLevel from a script), the load happens at the end of that frame.
		public static void LoadScene(string name)
		{
			if (s_InFrame)
			{
				s_SceneToLoad = name;
				return;
			}
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in s_GameObjects.ToArray())
			{
				if (go.IsLive && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
					DestroyNow(go);
			}
			Build(build);
		}

		// While build runs, Awake/OnEnable of new objects wait until it returns (as when Unity loads a scene),
		// so the builder can fill serialized fields first.
		public static void Build(Action build)
		{
			BeginBuild();
			try
			{
				build();
			}
			finally
			{
				EndBuild();
			}
		}

		// A prefab asset: never gets messages and is not found by Find/FindObjectOfType; Instantiate makes a live copy.
		public static GameObject NewPrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.m_Asset = true;
			return go;
		}

		internal static void BeginBuild()
		{
			s_Building++;
		}

		internal static void EndBuild()
		{
			s_Building--;
			if (s_Building > 0)
				return;
			while (s_Pending.Count > 0)
			{
				List<Behaviour> pending = s_Pending;
				s_Pending = new List<Behaviour>();
				foreach (Behaviour b in pending)
				{
					b.m_Pending = false;
					Refresh(b);
				}
			}
		}

		// ---- messages from outside ----

		// Calls the method (private too) on every component of go: with arg when it takes one parameter.
		public static void SendMessage(GameObject go, string method, object arg)
		{
			if (!go.IsLive || !go.activeInHierarchy)
				return;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed)
					continue;
				Type t = c.GetType();
				MethodInfo m = arg != null
					? (FindMethod(t, method, 1) ?? FindMethod(t, method, 0))
					: (FindMethod(t, method, 0) ?? FindMethod(t, method, 1));
				if (m != null)
					Invoke(c, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
		}

		// Sends OnApplicationFocus, as the device does when the app loses or regains the focus.
		public static void Focus(bool focused)
		{
			foreach (GameObject go in s_GameObjects.ToArray())
				SendMessage(go, "OnApplicationFocus", focused);
		}

		// Sends OnApplicationQuit (once); during a frame it is sent at the end of the frame.
		public static void Quit()
		{
			if (s_InFrame)
			{
				s_QuitPending = true;
				return;
			}
			if (s_QuitSent)
				return;
			s_QuitSent = true;
			foreach (Behaviour b in ActiveBehaviours())
				Call(b, "OnApplicationQuit");
		}

		static List<Behaviour> ActiveBehaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (Behaviour b in s_Behaviours)
				if (!b.m_Destroyed && b.m_GameObject.IsLive && b.m_GameObject.activeInHierarchy)
					list.Add(b);
			return list;
		}

		// Destroys every object (without messages) and clears scenes, settings, time, resources, input and GUI state;
		// PlayerPrefs are read again from their file on next use.
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects)
			{
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			s_GameObjects.Clear();
			s_Behaviours.Clear();
			s_DestroyQueue.Clear();
			s_Invokes.Clear();
			s_Coroutines.Clear();
			s_Scenes.Clear();
			s_Pending = new List<Behaviour>();
			s_Building = 0;
			s_InFrame = false;
			s_SceneToLoad = null;
			s_QuitPending = false;
			s_QuitSent = false;
			Settings.Clear();
			FrameTime = 1f / 30f;
			Time.Reset(FrameTime);
			Resources.Clear();
			Input.Reset();
			CharacterController.floorAt = null;
			GUI.Reset();
			Animator.ClearClipEvents();
			Application.Reset();
			Social.Reset();
			PlayerPrefs.Reload();
		}

		// ---- object registry (internal) ----

		internal static void Register(GameObject go)
		{
			s_GameObjects.Add(go);
		}

		internal static void Register(Behaviour b)
		{
			s_Behaviours.Add(b);
		}

		internal static IEnumerable<GameObject> LiveGameObjects()
		{
			for (int i = 0; i < s_GameObjects.Count; i++)
				if (s_GameObjects[i].IsLive)
					yield return s_GameObjects[i];
		}

		// Objects of the type on active scene objects (GameObjects or their components).
		internal static IEnumerable<Object> FindLive(Type type)
		{
			for (int i = 0; i < s_GameObjects.Count; i++)
			{
				GameObject go = s_GameObjects[i];
				if (!go.IsLive || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		// ---- lifecycle (internal) ----

		// Brings one behaviour in line with its state: Awake and OnEnable when its GameObject is active in the scene
		// (and it is enabled), OnDisable otherwise. While a build runs, activations wait.
		internal static void Refresh(Behaviour b)
		{
			if (b.m_Destroyed)
				return;
			GameObject go = b.m_GameObject;
			if (go.IsLive && go.activeInHierarchy)
			{
				if (s_Building > 0)
				{
					if (!b.m_Pending)
					{
						b.m_Pending = true;
						s_Pending.Add(b);
					}
					return;
				}
				if (!b.m_Awoken)
				{
					b.m_Awoken = true;
					Call(b, "Awake");
					if (b.m_Destroyed || !go.IsLive || !go.activeInHierarchy)
						return;
				}
				if (b.m_Enabled && !b.m_Running)
				{
					b.m_Running = true;
					Call(b, "OnEnable");
				}
				else if (!b.m_Enabled && b.m_Running)
				{
					b.m_Running = false;
					Call(b, "OnDisable");
				}
			}
			else
			{
				if (b.m_Running)
				{
					b.m_Running = false;
					Call(b, "OnDisable");
				}
				// a deactivated GameObject stops its coroutines (Invoke timers go on)
				StopCoroutines(b);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if ((object)b != null)
					Refresh(b);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				RefreshTree(child.m_GameObject);
		}

		// ---- destroy (internal) ----

		internal static void QueueDestroy(Object obj)
		{
			if (obj == null)
				return;
			foreach (Object o in s_DestroyQueue)
				if (ReferenceEquals(o, obj))
					return;
			s_DestroyQueue.Add(obj);
		}

		static void FlushDestroyQueue()
		{
			while (s_DestroyQueue.Count > 0)
			{
				Object[] queue = s_DestroyQueue.ToArray();
				s_DestroyQueue.Clear();
				foreach (Object o in queue)
					DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null)
				return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Transform t = obj as Transform;
			if ((object)t != null)
			{
				Console.Error.WriteLine("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
				return;
			}
			Component c = obj as Component;
			if ((object)c != null)
			{
				Behaviour b = c as Behaviour;
				if ((object)b != null)
				{
					if (b.m_Running)
					{
						b.m_Running = false;
						Call(b, "OnDisable");
					}
					if (b.m_Awoken)
						Call(b, "OnDestroy");
				}
				RemoveRef(c.m_GameObject.m_Components, c);
				c.m_Destroyed = true;
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.m_Dying)
				return;
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
				g.m_Dying = true;
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b != null && b.m_Running && !b.m_Destroyed)
					{
						b.m_Running = false;
						Call(b, "OnDisable");
					}
				}
			}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if ((object)b != null && b.m_Awoken && !b.m_Destroyed)
						Call(b, "OnDestroy");
				}
			}
			Transform parent = go.m_Transform.m_Parent;
			if ((object)parent != null)
				RemoveRef(parent.m_Children, go.m_Transform);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_Components)
					c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
		}

		static void CollectTree(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.m_Transform.m_Children)
				CollectTree(child.m_GameObject, tree);
		}

		internal static void RemoveRef<T>(List<T> list, T item) where T : class
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (ReferenceEquals(list[i], item))
				{
					list.RemoveAt(i);
					return;
				}
			}
		}

		// ---- Invoke timers (scaled time) ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			InvokeTimer timer = new InvokeTimer();
			timer.owner = owner;
			timer.method = method;
			timer.at = Time.s_Time + delay;
			s_Invokes.Add(timer);
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer timer in s_Invokes.ToArray())
			{
				if (timer.owner.m_Destroyed)
				{
					s_Invokes.Remove(timer);
					continue;
				}
				if (timer.at > Time.s_Time)
					continue;
				s_Invokes.Remove(timer);
				MethodInfo m = FindMethod(timer.owner.GetType(), timer.method, 0);
				if (m == null)
					Console.Error.WriteLine("Trying to Invoke method: " + timer.owner.GetType().Name + "." + timer.method + " couldn't be called.");
				else
					Invoke(timer.owner, m, null);
			}
		}

		// ---- coroutines ----

		internal static void StopCoroutines(Behaviour owner)
		{
			foreach (Coroutine c in s_Coroutines)
				if (ReferenceEquals(c.m_Owner, owner))
					c.m_Done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			GameObject go = owner.m_GameObject;
			if (!go.IsLive || !go.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + go.m_Name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(owner, routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine to its next yield: null (or another value) waits a frame, WaitForSeconds waits scaled time,
		// an IEnumerator runs nested, a Coroutine is waited for.
		static void Step(Coroutine c)
		{
			c.m_LastStepFrame = Time.s_FrameCount;
			while (c.m_Stack.Count > 0)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					LogException(e);
					c.m_Done = true;
					return;
				}
				if (!more)
				{
					c.m_Stack.Pop();
					continue;
				}
				object current = top.Current;
				WaitForSeconds wait = current as WaitForSeconds;
				if (wait != null)
				{
					c.m_ResumeAt = Time.s_Time + wait.m_Seconds;
					return;
				}
				IEnumerator nested = current as IEnumerator;
				if (nested != null)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				Coroutine other = current as Coroutine;
				if (other != null)
					c.m_WaitFor = other;
				return;
			}
			c.m_Done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
					continue;
				if (c.m_Owner.m_Destroyed)
				{
					c.m_Done = true;
					continue;
				}
				if (c.m_LastStepFrame == Time.s_FrameCount)
					continue;
				if (c.m_WaitFor != null)
				{
					if (!c.m_WaitFor.m_Done)
						continue;
					c.m_WaitFor = null;
				}
				else if (c.m_ResumeAt > Time.s_Time)
				{
					continue;
				}
				Step(c);
			}
			s_Coroutines.RemoveAll(IsDone);
		}

		static bool IsDone(Coroutine c)
		{
			return c.m_Done;
		}

		// ---- reflection ----

		internal static void Call(Object target, string method)
		{
			MethodInfo m = FindMethod(target.GetType(), method, 0);
			if (m != null)
				Invoke(target, m, null);
		}

		static void Invoke(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				LogException(e);
			}
		}

		static void LogException(Exception e)
		{
			Console.Error.WriteLine(e.ToString());
		}

		// An instance method by name and parameter count, declared on the type or a base class, any access.
		static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			Dictionary<string, MethodInfo> methods;
			if (!s_Methods[parameterCount].TryGetValue(type, out methods))
			{
				methods = new Dictionary<string, MethodInfo>();
				s_Methods[parameterCount][type] = methods;
			}
			MethodInfo found;
			if (methods.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			methods[name] = found;
			return found;
		}
	}
}
