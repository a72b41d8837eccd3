/*
 * Bobs the object around the height it starts at, with a phase randomised per instance at Start.
 */
using UnityEngine;

public class FloatingBarrel : MonoBehaviour 
{
	private Transform trans;
	private float initialRnd;
	private float baseY;

	//--------------------------------------------------
	void Start () 
	{
		trans = transform;
		initialRnd = Random.Range(0f, 1f);
		baseY = trans.position.y;
	} // Start

	//--------------------------------------------------
	private void Update () 
	{
		Vector3 pos = trans.position;
		// delta rises from 0 to 0.2 and back every 2 seconds, so the height stays within 0.1 of
		// the start.
		float delta = Mathf.PingPong((Time.time + initialRnd) * 0.2f, 0.2f);
		trans.position = new Vector3(pos.x, baseY - 0.1f + delta, pos.z);
	} // Update

} // FloatingBarrel
