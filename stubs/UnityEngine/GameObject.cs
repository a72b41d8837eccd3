// Stand-in for the Unity engine: GameObject (components, active state, hierarchy lookups, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		// the GameObject a component constructor is running for (Component() picks it up)
		internal static GameObject s_Adding;

		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Asset;            // a prefab root made by Engine.NewPrefab: never in the scene
		internal bool m_Dying;            // OnDisable/OnDestroy are being sent before it goes
		internal bool m_DontDestroyOnLoad;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, typeof(Transform))
		{
		}

		internal GameObject(string name, Type transformType)
		{
			m_Name = name;
			ReplaceTransform(transformType);
			Engine.Register(this);
		}

		/// <summary>
		/// Any int is kept here, while Unity only accepts layers 0 to 31.
		/// </summary>
		public int layer { get; set; }

		private string m_Tag = "Untagged";
		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here, while Unity throws for a tag that is not defined in the
			// Tag Manager.
			set { m_Tag = value; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf)
						return false;
				return true;
			}
		}

		// In the scene (not a prefab asset) and not destroyed.
		internal bool IsLive
		{
			get
			{
				if (m_Destroyed || m_Dying)
					return false;
				Transform t = m_Transform;
				while ((object)t.m_Parent != null)
					t = t.m_Parent;
				return !t.m_GameObject.m_Asset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public Collider collider
		{
			get { return GetComponent<Collider>(); }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if ((object)rc.m_Type0 != null && (object)GetComponentByType(rc.m_Type0) == null)
					AddComponent(rc.m_Type0);
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				Transform old = m_Transform;
				Transform t = ReplaceTransform(componentType);
				if (!ReferenceEquals(old, t))
					Engine.RefreshTree(this);
				return t;
			}
			Component c = AddComponentRaw(componentType);
			Behaviour b = c as Behaviour;
			if ((object)b != null)
				Engine.Refresh(b);
			return c;
		}

		internal Component AddComponentRaw(Type componentType)
		{
			GameObject previous = s_Adding;
			s_Adding = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			finally
			{
				s_Adding = previous;
			}
			c.m_GameObject = this;
			m_Components.Add(c);
			Behaviour b = c as Behaviour;
			if ((object)b != null)
				Engine.Register(b);
			return c;
		}

		// A GameObject has exactly one Transform (a RectTransform for UI objects).
		internal Transform ReplaceTransform(Type transformType)
		{
			Transform old = m_Transform;
			if ((object)old != null && old.GetType() == transformType)
				return old;
			GameObject previous = s_Adding;
			s_Adding = this;
			Transform t;
			try
			{
				t = (Transform)Activator.CreateInstance(transformType, true);
			}
			finally
			{
				s_Adding = previous;
			}
			t.m_GameObject = this;
			if ((object)old == null)
			{
				m_Components.Insert(0, t);
			}
			else
			{
				t.m_LocalPosition = old.m_LocalPosition;
				t.m_LocalRotation = old.m_LocalRotation;
				t.m_LocalScale = old.m_LocalScale;
				t.m_Parent = old.m_Parent;
				if ((object)t.m_Parent != null)
					t.m_Parent.m_Children[t.m_Parent.m_Children.IndexOf(old)] = t;
				t.m_Children.AddRange(old.m_Children);
				foreach (Transform child in t.m_Children)
					child.m_Parent = t;
				m_Components[m_Components.IndexOf(old)] = t;
				old.m_Destroyed = true;
			}
			m_Transform = t;
			return t;
		}

		internal Component GetComponentByType(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		// Depth first over this object and its children; inactive objects are skipped unless asked for.
		public T GetComponentInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found, false, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(this, found, includeInactive, false);
			return found.ToArray();
		}

		static bool Collect<T>(GameObject go, List<T> found, bool includeInactive, bool firstOnly)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return false;
			foreach (Component c in go.m_Components)
			{
				if (c is T)
				{
					found.Add((T)(object)c);
					if (firstOnly)
						return true;
				}
			}
			foreach (Transform child in go.m_Transform.m_Children)
				if (Collect(child.m_GameObject, found, includeInactive, firstOnly))
					return true;
			return false;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy)
					continue;
				T c = t.m_GameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default(T);
		}

		// The first active GameObject in the scene with this name.
		public static GameObject Find(string name)
		{
			// A name with slashes is matched whole here, while Unity reads it as a path down the
			// hierarchy.
			foreach (GameObject go in Engine.LiveGameObjects())
				if (go.m_Name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}
}
