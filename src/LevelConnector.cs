using UnityEngine;

public class LevelConnector : MonoBehaviour
{
	//! Enum with sizes used for the connector, depends on how many walls we have to cover
	public enum ConnSize
	{
		ONE,
		TWO,
		THREE,
		FOUR,
		FIVE
	}
	//! Connector size
	public ConnSize connectorSize;
	//! Mesh for start connector
	public GameObject ConnStart;
	//! Mesh for middle connector
	public GameObject ConnMid;
	//! Mesh for end connector
	public GameObject ConnEnd;
	//! Material for render all meshes
	public Material ConnMaterial;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
