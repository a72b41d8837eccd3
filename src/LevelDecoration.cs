using UnityEngine;

public class LevelDecoration : MonoBehaviour
{
	//! True if the object is static, performance reason for dynamic pool instantiate
	public bool isStatic = true;
}
