/*
 * Names the Resources prefab that PersistentSingleton instantiates when it has to create its
 * instance. The parameterless constructor leaves the name empty, and an empty name skips loading.
 */
using System;

namespace torvaDor.Utilities {
	[AttributeUsage(AttributeTargets.Class, Inherited = true)]
	public class SingletonPrefabAttribute : Attribute {
		private string _name;

		public SingletonPrefabAttribute() {
			_name = string.Empty;
		}

		public SingletonPrefabAttribute(string name) {
			_name = name;
		}

		public string Name {
			get {
				return _name;
			}
		}
	}
}
