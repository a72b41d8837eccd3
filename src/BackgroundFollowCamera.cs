/*
 * Keeps this object at the camera's x and y and at the z gap it started with, using the main
 * camera when none is assigned.
 */
using UnityEngine;

public class BackgroundFollowCamera : MonoBehaviour
{
	public Camera cam;
	private float distance;
	
	// Use this for initialization
	void Start ()
	{
		Camera c = cam != null ? cam : Camera.main;
		distance = transform.position.z - (c != null ? c.transform.position.z : 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(cam == null)
		{
			cam = Camera.main;
		}
		if (cam != null)
		{
			Vector3 pos = transform.position;
			pos.y = cam.transform.position.y;
			pos.x = cam.transform.position.x;
			pos.z = cam.transform.position.z + distance;
			transform.position = pos;
		}
	}
}
