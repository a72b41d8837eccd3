/*
 * Player root component that wires up its parts. Awake adds the animator listener to the model,
 * adds the blinker, ragdoll and properties components to itself, and looks up the animator,
 * renderer, controller and state machine, exposing them through read-only properties. After
 * ResetInterpolationTimer, Update eases the model's local position back to the root over two
 * seconds, keeping the static isRunningIntro true until the model snaps into place.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	/// <summary>
	/// Child object carrying the Animator and skinned mesh; it must be assigned before Awake, which
	/// reads it.
	/// </summary>
	public GameObject model;
	
	private Animator characterAnimator;
	
	private CharacterAnimatorListener animationListener;
	
	private CharacterRagdoll ragdoll;
	
	private CharacterController controller;
	
	private CharacterBlinker blinker;
	
	private SkinnedMeshRenderer characterRenderer;
	
	private Transform trans;
	
	private CharStateMachine stateMachine;
	
 	private CharacterProperties characterProperties;

	private float interpolationTimeCounter;
	
	private bool interpolate;	

	/// <summary>
	/// Static, so it is shared by every Character and can be read without a reference.
	/// </summary>
	public static bool isRunningIntro;
	
	public CharacterProperties CharacterProperties
	{
		get
		{
			return this.characterProperties;
		}
	}
	public CharStateMachine CharacterStateMachine
	{
		get
		{
			return this.stateMachine;
		}
	}
	
	public CharacterAnimatorListener AnimationListener
	{
		get
		{
			return this.animationListener;
		}
	}
	
	public Animator CharacterAnimator
	{
		get
		{
			return this.characterAnimator;
		}
	}
	
	public CharacterController CharacterController
	{
		get
		{
			return this.controller;
		}
	}
	
	public CharacterRagdoll Ragdoll
	{
		get
		{
			return this.ragdoll;
		}
	}
	
	public CharacterBlinker Blinker
	{
		get
		{
			return this.blinker;
		}
	}
	
	public Renderer CharacterRenderer
	{
		get
		{
			return this.characterRenderer;
		}
	}
	
	public Transform CharacterTransform
	{
		get
		{
			return this.trans;
		}
	}
	
	/// <summary>
	/// The components added here exist only from Awake onward; the properties above return null
	/// before then.
	/// </summary>
	public void Awake ()
	{ 
		this.trans 					= base.transform;
		this.animationListener 		= this.model.AddComponent<CharacterAnimatorListener>();
		this.characterAnimator 		= this.model.GetComponent<Animator>();
		this.characterRenderer 		= this.model.GetComponentInChildren<SkinnedMeshRenderer>();
		this.blinker 				= base.gameObject.AddComponent<CharacterBlinker>();
		this.ragdoll 				= base.gameObject.AddComponent<CharacterRagdoll>();
		this.characterProperties 	= base.gameObject.AddComponent<CharacterProperties>();
		this.controller 			= base.gameObject.GetComponent<CharacterController>();
		this.stateMachine 			= base.gameObject.GetComponent<CharStateMachine>();
	}

	/// <summary>
	/// Starts the intro: Update begins easing the model, and isRunningIntro stays true until the
	/// timer reaches 2 seconds.
	/// </summary>
	public void ResetInterpolationTimer()
	{
		interpolationTimeCounter 	= 0.0f;
		interpolate 				= true;
		isRunningIntro 				= true;
	}
	
	public void Update ()
	{
		if( interpolate )
		{
			interpolationTimeCounter += Time.deltaTime;
			
			// Each frame moves a fixed fraction of the remaining offset, so the pace depends on
			// frame rate: 2% per frame for 1.5 s, then 7.5% until 2 s.
			if(interpolationTimeCounter < 1.5f)
			{
				model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, 
				                                             Vector3.zero, 0.02f);		
				isRunningIntro = true;
			}
			else if(interpolationTimeCounter < 2.0f)
			{
				model.transform.localPosition = Vector3.Lerp(model.transform.localPosition, 
				                                             Vector3.zero, 0.075f);		
				isRunningIntro = true;
			}
			else
			{
				// Snaps to zero and clears the flag; interpolate stays true, so this branch runs
				// every frame afterwards.
				model.transform.localPosition = Vector3.zero ;
				isRunningIntro = false;
			}
		}
	}
}
