/*
 * Each frame, casts a ray along the object's up axis against floor, wall, trap and ceiling layers
 * and stretches the object's Y scale to reach the hit. Spark and contact-sphere objects are placed
 * at the hit point. Each trap the ray touches is exploded once, tracked by instance ID in
 * trapTouched; OnEnable clears that list, so a re-enabled laser can explode the same traps again.
 * Without a hit, both effect objects are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserAutoScaler : MonoBehaviour 
{
	public GameObject sparks = null;
	public GameObject sphereContact = null;

	private List<int> trapTouched = new List<int>();
	
	private void Start()
	{
        if (sparks == null)
        {
            // If no sparks object is assigned, the first ParticleSystem among the children is used
            // instead.
            ParticleSystem ps = gameObject.GetComponentInChildren<ParticleSystem>();
            if (ps != null)
            {
                sparks = ps.gameObject;
            }
        }

        if (sparks != null)
        {
            sparks.SetActive(false);
        }

        if (sphereContact != null)
        {
            sphereContact.SetActive(false);
        }
	}

    void OnEnable()
    {
        trapTouched.Clear();
    }

	private void Update()
	{		
		RaycastHit hit;
		if (Physics.Raycast(transform.position, transform.up, out hit, 1000f, Layer.Floor | Layer.LeftWall | Layer.RightWall | Layer.Traps | Layer.Ceil))
		{
			if (hit.transform.gameObject.layer == Layer.TrapsNum)
            {
                // explode traps that touch the laser
                int iID = hit.transform.gameObject.GetInstanceID();
                // The ID is recorded even when the trap has no TrapExplosive, so each trap object
                // is checked only once while enabled.
                if (trapTouched.Contains(iID) == false)
                {
                    TrapExplosive te = hit.transform.gameObject.GetComponent<TrapExplosive>();
                    if (te != null)
                    {
                        te.Explode();
                    }
                    
                    trapTouched.Add (iID);
                }
            }

			float distance = Vector3.Distance (transform.position, hit.point);
			// Y scale is a fifth of the hit distance, e.g. a hit 20 units away gives a scale of 4.
			transform.localScale = new Vector3(transform.localScale.x, distance * 1f / 5f, transform.localScale.z);

            // sparks
			if (sparks != null)
			{
                if (!sparks.activeSelf)
                {
                    sparks.SetActive(true);
                }
				sparks.transform.position = hit.point;
				// Sparks are turned to face along the surface normal at the hit.
				sparks.transform.forward = hit.normal;                
			}

            if (sphereContact != null)
            {
                if (!sphereContact.activeSelf)
                {
                    sphereContact.SetActive(true);
                }
                sphereContact.transform.position = hit.point;
            }
		}
		else
		{
            if (sparks != null)
            {
                sparks.SetActive(false);
            }
            if (sphereContact != null)
            {
                sphereContact.SetActive(false);
            }
		}
	}
}
