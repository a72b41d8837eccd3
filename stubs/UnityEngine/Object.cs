// Stand-in for the Unity engine: UnityEngine.Object (names, instance ids, "fake null" after Destroy, Instantiate, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextInstanceID;

		internal string m_Name = "";
		internal bool m_Destroyed;
		readonly int m_InstanceID;

		public Object()
		{
			m_InstanceID = --s_NextInstanceID;
		}

		public string name
		{
			get
			{
				Component c = this as Component;
				if (c != null && (object)c.m_GameObject != null)
					return c.m_GameObject.m_Name;
				return m_Name;
			}
			set
			{
				Component c = this as Component;
				if (c != null && (object)c.m_GameObject != null)
					c.m_GameObject.m_Name = value;
				else
					m_Name = value;
			}
		}

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
				return false;
			return this == o;
		}

		public override string ToString()
		{
			if (m_Destroyed)
				return "null";
			return name + " (" + GetType().FullName + ")";
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		// Unity's "fake null": a destroyed object compares equal to null.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Clone(original, true, position, rotation);
		}

		// ---- Destroy ----

		// The object goes at the end of the current frame.
		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		// A loaded scene does not destroy the object (a GameObject or the GameObject of a component).
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if ((object)go == null && (object)c != null)
				go = c.m_GameObject;
			// This stub sets the flag on any GameObject, child or root, while Unity applies
			// DontDestroyOnLoad only to root GameObjects.
			if ((object)go != null)
				go.m_DontDestroyOnLoad = true;
		}

		// ---- Find ----

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindLive(type))
				return o;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return new List<Object>(Engine.FindLive(type)).ToArray();
		}

		// ---- cloning (what Unity's serializer copies) ----

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
			{
				Type t = original.GetType();
				Object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? (Object)Activator.CreateInstance(t, true)
					: (Object)RuntimeHelpers.GetUninitializedObject(t);
				copy.m_Name = original.m_Name + "(Clone)";
				CopyFields(original, copy, typeof(Object), map);
				return copy;
			}

			GameObject source = (object)go != null ? go : comp.m_GameObject;
			GameObject root;
			Engine.BeginBuild();
			try
			{
				root = CloneTree(source, null, map);
				root.m_Name = source.m_Name + "(Clone)";
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					Component from = pair.Key as Component;
					if ((object)from != null)
						CopyComponent(from, (Component)pair.Value, map);
				}
				if (place)
				{
					root.m_Transform.position = position;
					root.m_Transform.rotation = rotation;
				}
				Engine.RefreshTree(root);
			}
			finally
			{
				Engine.EndBuild();
			}
			if ((object)go != null)
				return root;
			return map[comp];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.m_Name, source.m_Transform.GetType());
			g.m_ActiveSelf = source.m_ActiveSelf;
			g.layer = source.layer;
			g.tag = source.tag;
			map[source] = g;
			map[source.m_Transform] = g.m_Transform;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform)
					continue;
				map[c] = g.AddComponentRaw(c.GetType());
			}
			if ((object)parent != null)
			{
				g.m_Transform.m_Parent = parent;
				parent.m_Children.Add(g.m_Transform);
			}
			foreach (Transform child in source.m_Transform.m_Children)
				CloneTree(child.m_GameObject, g.m_Transform, map);
			return g;
		}

		static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
		{
			Transform ft = from as Transform;
			if ((object)ft != null)
			{
				Transform tt = (Transform)to;
				tt.m_LocalPosition = ft.m_LocalPosition;
				tt.m_LocalRotation = ft.m_LocalRotation;
				tt.m_LocalScale = ft.m_LocalScale;
			}
			Behaviour fb = from as Behaviour;
			if ((object)fb != null)
				((Behaviour)to).m_Enabled = fb.m_Enabled;
			CopyFields(from, to, null, map);
		}

		// Copies the fields declared below the engine's own base classes.
		static void CopyFields(object from, object to, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(Transform))
					break;
				CopyDeclaredFields(from, to, t, map);
			}
		}

		static void CopyDeclaredFields(object from, object to, Type t, Dictionary<Object, Object> map)
		{
			bool engine = t.Assembly == typeof(Object).Assembly;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
					continue;
				if (engine)
				{
					// engine state: values, strings, object refs, arrays/lists and [Serializable] classes
					if (!f.FieldType.IsValueType && !IsSerializableType(f.FieldType, false))
						continue;
				}
				else
				{
					// what Unity serializes: public or [SerializeField], not [NonSerialized], of a serializable type
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !IsSerializableType(f.FieldType, false))
						continue;
				}
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static bool IsSerializableType(Type t, bool element)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (!element)
			{
				if (t.IsArray)
					return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), true);
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					return IsSerializableType(t.GetGenericArguments()[0], true);
			}
			if (t.Assembly == typeof(Object).Assembly)
				return t.IsValueType || HasSerializable(t);
			if (t.Assembly == typeof(object).Assembly || t.IsAbstract || t.IsInterface || t.IsGenericType || t.IsArray)
				return false;
			return HasSerializable(t);
		}

		// [Serializable]
		static bool HasSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			// A null field stays null in the copy here, while Unity's serializer puts an empty
			// array or list, or a new instance of a [Serializable] class, in its place.
			if (value == null)
				return null;
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string)
				return value;
			if (t.IsArray)
			{
				Array a = (Array)value;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)value)
					b.Add(CopyValue(x, map));
				return b;
			}
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType)
				return value;
			if (t.Assembly != typeof(object).Assembly && HasSerializable(t) && !typeof(Delegate).IsAssignableFrom(t))
			{
				object copy = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(t, true)
					: RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(value, copy, null, map);
				return copy;
			}
			return value;
		}
	}
}
