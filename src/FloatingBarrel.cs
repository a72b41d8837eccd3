/*
 * Shifts the object vertically each frame, with a phase randomised per instance at Start.
 */
using UnityEngine;

public class FloatingBarrel : MonoBehaviour 
{
	private Transform trans;
	private float initialRnd;

	//--------------------------------------------------
	void Start () 
	{
		trans = transform;
		initialRnd = Random.Range(0f, 1f);
	} // Start

	//--------------------------------------------------
	private void Update () 
	{
		Vector3 pos = trans.position;
		// delta rises from 0 to 0.2 and back every 2 seconds, so the step added is between -0.1
		// and +0.1.
		float delta = Mathf.PingPong((Time.time + initialRnd) * 0.2f, 0.2f);
		trans.position = new Vector3(pos.x, pos.y - 0.1f + delta, pos.z);
	} // Update

} // FloatingBarrel
