// Stand-in for the Unity engine: the script attributes the game uses (SerializeField, HideInInspector, RequireComponent, ExecuteInEditMode).
using System;

namespace UnityEngine
{
	// A private field marked with it is serialized (Instantiate copies it).
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	// Inspector only: the field is still serialized.
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	// AddComponent adds the required component first when the GameObject lacks it.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}

	// Editor only: no effect in the player.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
