/*
 * Gives each MonoBehaviour type T one instance that persists across scenes. Instance first
 * searches the scene. If it finds nothing, it builds the object from the Resources prefab named by
 * SingletonPrefabAttribute when that prefab loads, or else from an empty GameObject, and then gets
 * or adds T. Awake keeps the first instance, destroys any later duplicate and marks the object to
 * survive scene loads. After OnApplicationQuit has run, Instance returns null rather than creating
 * objects during teardown.
 */
using System;
using UnityEngine;
using torvaDor.Utilities.Debugging;

namespace torvaDor.Utilities {
	public class PersistentSingleton<T> : MonoBehaviour where T : MonoBehaviour {
		private static bool _applicationIsQuitting;
		protected static T _instance;
		private static object _lock = new object();
		// set when Instance creates the object itself, before the object's Awake runs
		protected static bool autoCreatedInstance;

		protected static bool applicationIsQuitting {
			get {
				return _applicationIsQuitting;
			}
		}

		public static T Instance {
			get {
				lock (_lock) {
					// T is a UnityEngine.Object, so this check is also true after the instance has
					// been destroyed, and the lookup runs again.
					if (_instance == null) {
						Type type = typeof(T);
						string typeName = type.Name;
						_instance = (T)FindObjectOfType(type);
						if (_instance == null) {
							if (applicationIsQuitting) {
								DebugManager.LogWarning("Singleton<" + typeName + ">::instance{get} - Instance was already destroyed on application quit. Won't create again - returning null.");
							} else {
								autoCreatedInstance = true;
								GameObject singletonObject = null;
								SingletonPrefabAttribute prefabAttribute = GetSingletonPrefabAttribute(type);
								if (prefabAttribute != null) {
									string prefabName = prefabAttribute.Name;
									try {
										if (!string.IsNullOrEmpty(prefabName)) {
											// Resources.Load returns null for a missing prefab,
											// and Instantiate then throws. The catch logs the
											// error, and the empty-GameObject fallback below takes
											// over.
											singletonObject = (GameObject)Instantiate(Resources.Load(prefabName, typeof(GameObject)));
										}
									} catch (Exception e) {
										DebugManager.LogError("Singleton<" + typeName + ">::instance{get} could not instantiate prefab even though prefab attribute was set to '. Please create the proper prefab, and place it within a 'Resources' directory." + prefabName + "': " + e.Message + "\n" + e.StackTrace);
									}
								}
								if (singletonObject == null) {
									singletonObject = new GameObject(typeName);
								}
								_instance = singletonObject.GetComponent<T>();
								if (_instance == null) {
									_instance = singletonObject.AddComponent<T>();
								}
							}
						} else {
							// A found instance is accepted only if it is the only one; two or more
							// of type T in the scene throw here.
							int count = FindObjectsOfType(type).Length;
							if (count > 1) {
								DebugManager.LogError("Singleton: there are " + count.ToString() + " of " + type.Name);
								throw new Exception("Too many (" + count.ToString() + ") prefab singletons of type: " + type.Name);
							}
						}
					}
					return _instance;
				}
			}
		}

		protected virtual string prefabResourceName {
			get {
				return null;
			}
		}

		protected virtual void Awake() {
			// When Instance adds this component, Awake runs inside AddComponent before _instance
			// is assigned, so this branch registers the new object.
			if (_instance == null || _instance == this) {
				_instance = this as T;
			} else {
				DebugManager.LogWarning("Destroying duplicate " + name);
				Destroy(gameObject);
			}
			DontDestroyOnLoad(gameObject);
		}

		protected virtual void OnApplicationQuit() {
			_applicationIsQuitting = true;
		}

		private static SingletonPrefabAttribute GetSingletonPrefabAttribute(Type myType) {
			SingletonPrefabAttribute attribute = null;
			if (Attribute.IsDefined(myType, typeof(SingletonPrefabAttribute))) {
				attribute = (SingletonPrefabAttribute)Attribute.GetCustomAttribute(myType, typeof(SingletonPrefabAttribute));
			}
			return attribute;
		}
	}
}
