/*
 * Floor part of a chunk: on start it hides itself when not visible and keeps one random decoration
 * active, and it can switch its own and its decorations' level material.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelFloor : MonoBehaviour
{
	//! List with decorations
	public GameObject[] decoration;
	private List< MeshRenderer > decs;
	private MeshRenderer mr;
	//! Determine the visibility of the object
	public bool visible = true;

	
	// Use this for initialization
	void Start ()
	{
		if( Application.isPlaying )
		{
			// Disable parts
			if( !visible )
			{
				if( gameObject.collider != null )
				{
					gameObject.collider.enabled = false;
				}
				if( gameObject.renderer != null )
				{
					gameObject.renderer.enabled = false;
				}
			}
			
			// Chose 1 from X
			int randDec = Random.Range( 0, decoration.Length );
			// Random.Range with int bounds excludes Length, so exactly one entry stays active; an
			// empty array leaves nothing to touch.
			for( int i = 0; i < decoration.Length; ++i )
			{
				if( randDec != i )
				{
					decoration[i].SetActive( false );
				}
			}
		}
	}
	
	public void ChangeMaterialToLvlMaterial( Material lvlMaterial )
	{
		Transform[] children = gameObject.GetComponentsInChildren< Transform >( true );
		if( decs == null )
		{
			decs = new List< MeshRenderer >();
		}
		for( int i = 0; i < children.Length; ++i )
		{
			if( children[i].name.StartsWith( "Dec" ) )
			{
				decs.Add( children[i].GetComponent< MeshRenderer >() );
			}
		}
		if( mr == null )
		{
			mr = gameObject.GetComponent< MeshRenderer >();
		}
		if( mr.sharedMaterial != lvlMaterial )
		{
			mr.sharedMaterial = lvlMaterial;
			
			for( int i = 0; i < decs.Count; ++i )
			{
				Material[] mats = decs[i].sharedMaterials;
				
				// Slot 1 of each Dec renderer takes the level material and slot 0 is kept, so each
				// needs at least two materials.
				mats[1] = lvlMaterial;
				
				decs[i].sharedMaterials = mats;
			}
		}
	}
}
