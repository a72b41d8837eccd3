using UnityEngine;

public class LevelDoor : MonoBehaviour {
	//! Possible door states
	private enum State
	{
		CLOSED,
		OPENED
	}
	//! Door animation component
	Animator anm;
	//! Door state, closed/opened
	State doorState;
	//! Door transform component
	Transform doorTransf;
	//! Distance to player subject to open the train door
	public float minDistanceToPlayer = 25f;

	// Use this for initialization
	void Start ()
	{
		doorTransf = GetComponent<Transform>();
		anm = GetComponent<Animator>();
	}
	// Update is called once per frame
	void Update ()
	{
		if (doorState == State.CLOSED && CharHelper.IsPlayerAvailable() ) {
			if  ((doorTransf.position.z - CharHelper.GetPlayerTransform().position.z) < minDistanceToPlayer) {
				Open();
			}
		}
	}

	//! Set door state to opened
	public void Open ()
	{
		if(anm == null){
			anm = GetComponent<Animator>();
		}
		doorState = State.OPENED;
		anm.SetTrigger("open");
	}
}
