/*
 * Keeps the last awakened instance in a static field, with its LevelId.
 */
using UnityEngine;

public class LevelProps : MonoBehaviour {


	public static LevelProps Instance;
	public int LevelId;
	

	void Awake() {
		Instance = this;
	}

}
