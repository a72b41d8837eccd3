/*
 * Base of the game's scene singletons. Instance is the scene's object of type T, found on first
 * use, or a new GameObject carrying T when the scene has none. Initialize runs once when the
 * object wakes and Destroy when it is destroyed; subclasses override them instead of Awake and
 * OnDestroy.
 */
using UnityEngine;

public class MonoBehaviorSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (!IsAvailable())
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	/// <summary>
	/// True when the scene holds the object, without making one.
	/// </summary>
	public static bool IsAvailable()
	{
		if (instance == null)
		{
			instance = (T)FindObjectOfType(typeof(T));
		}
		return instance != null;
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this as T;
		}
		Initialize();
	}

	void OnDestroy()
	{
		Destroy();
	}

	protected virtual void Initialize()
	{
	}

	protected virtual void Destroy()
	{
	}
}
