/*
 * Gives global access to a DoorManager, set in Awake or found in the scene on first use; its
 * Update does nothing.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour
{
    private static DoorManager instance = null;

    public static DoorManager Instance 
	{
        get 
		{
            if (instance == null) 
			{
                instance = FindObjectOfType<DoorManager>();
            }
            return instance;
        }
    }

	private void Awake()
	{
		instance = this;
	}

    private void Update()
	{
	}
    
}
