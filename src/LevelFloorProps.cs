using UnityEngine;

public class LevelFloorProps : MonoBehaviour
{
	//! Vertical start pos
	public float startYPos;
	//! Vertical end pos
	public float endYPos;
	//! Flag to indicate if the front wall must be generated
	public bool generateFrontWall;
	//! Flag to indicate if the front wall normals must be inverted
	public bool generateFrontWallInverse;
	//! Mesh Collider
	public Mesh meshCollider;
	//! List of GO in charge of LOD'ed
	public GameObject[] subGOs;
}
