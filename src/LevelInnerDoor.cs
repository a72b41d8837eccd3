/*
 * Counts down and closes an inner door as the player approaches. In ACTION_GAME with a live
 * player, an OPENED door within minDistanceToPlayer along z accumulates time, shown on the
 * LevelDoorIndicator bar, until timeToClose; it then goes CLOSING, animating doorChunks over
 * closingTime, and finally CLOSED, where closedTimer only counts up to closedTime. Player-death
 * events set factor to 0, freezing countdown and closing until the component is enabled again.
 */
using UnityEngine;

public class LevelInnerDoor : MonoBehaviour {
	//! Door types enum
	public enum DoorType
	{
		HorizontalSplit,
		VerticalSplit,
		VerticalDown,
		VerticalUp
	}
	//! Door state enum
	private enum State
	{
		OPENED,
		CLOSING,
		CLOSED
	}
	//! Array of door chunks
	public Transform[] doorChunks;
	//! True if the visual door would be enabled
	public bool visualDoorEnable;
	//! Door type
	public LevelInnerDoor.DoorType doorType;
	//! Wagon digit
	public WagonDigitController digitController;
	//! Door frame component
	public GameObject doorFrame;
	//! State of the door
	State doorState;
	//! Door position component
	Transform doorTransf;
	//! Accumulated time since the beginning
	float accumtime;
	//! Accumulated time when the door start to close
	float closingTimer;
	float closedTimer;
	//! Door indicator component
	LevelDoorIndicator ldi;
	//! Distance to player subject to start the door closing
	public float minDistanceToPlayer = 160f;
	private float timeToClose = 8f;
	private float closingTime = 1f;
	private float closedTime = 3f;
	private float factor = 1;

	// Use this for initialization
	void Start ()
	{
		doorTransf = GetComponent<Transform>();
		// The indicator must be on this same GameObject; Start and Update call it without a null
		// check.
		ldi = GetComponent<LevelDoorIndicator>();
		ldi.SetValue( 0 );
	}

	void OnEnable()
	{
		GameEventDispatcher.AddListener( "PlayerDieFalling", OnPlayerDie );
		GameEventDispatcher.AddListener( "PlayerDieOnImpact", OnPlayerDie );
		factor = 1;
	}
	void OnDisable()
	{
		GameEventDispatcher.RemoveListener( "PlayerDieFalling", OnPlayerDie );
		GameEventDispatcher.RemoveListener( "PlayerDieOnImpact", OnPlayerDie );
	}

	void OnPlayerDie( object sender, GameEvent e ) {
		factor = 0;	
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameManager.Instance == null)
			return;

		if (GameManager.Instance.CurrentGameState != GameState.ACTION_GAME || GameManager.Instance.IsPlayerDead) {
			return;
		}
		
		if( ( doorState == State.CLOSED ) && ( closedTimer < closedTime ) )
		{
			closedTimer += Time.deltaTime;
		}
		else if( doorState == State.OPENED && CharHelper.IsPlayerAvailable())
		{
			if( ( doorTransf.position.z - CharHelper.GetPlayerTransform().position.z ) < minDistanceToPlayer )
			{
				accumtime += Time.deltaTime * factor;
				ldi.SetValue( accumtime / timeToClose );
				if( accumtime >= timeToClose )
				{
					closingTimer = 0;
					Close();
					ldi.SetValue( 1 );
				}
			}
		}
		else if( doorState == State.CLOSING )
		{
			closingTimer += Time.deltaTime * factor;
			
			float deltaT = closingTimer / closingTime;
			
			if( visualDoorEnable && doorChunks.Length != 0 )
			{
				switch( doorType )
				{
					case DoorType.HorizontalSplit:
						UpdateClosingHorizontalSplit( deltaT );
						break;
	
					case DoorType.VerticalDown:
						UpdateClosingVerticalDown( deltaT );
						break;
	
					case DoorType.VerticalUp:
						UpdateClosingVerticalUp( deltaT );
						break;
				}
			}
			
			if( deltaT >= 1 )
			{
				closedTimer = 0;
				doorState = State.CLOSED;
			}
		}
	}
	
	private void UpdateClosingVerticalUp( float deltaT )
	{
		// Chunk i stops at Lerp(0, 6, 0.25·i) once deltaT passes 0.25·i, otherwise follows deltaT;
		// at deltaT 0.6 chunks 0 to 2 sit at 0, 1.5 and 3 and chunk 3 at 3.6. Four doorChunks are
		// required.
		for( int i = 0; i < 4; ++i )
		{
			Vector3 dpos = doorChunks[i].position;
			
			if( deltaT > ( 0.25f * i ) )
			{
				dpos.y = Mathf.Lerp( 0f, 6f, 0.25f * i );
			}
			else
			{
				dpos.y = Mathf.Lerp( 0f, 6f, deltaT );
			}
			
			doorChunks[i].position = dpos;
		}
	}
	
	/// <summary>
	/// Same staggering, from height 10 down to 0.
	/// </summary>
	private void UpdateClosingVerticalDown( float deltaT )
	{
		for( int i = 0; i < 4; ++i )
		{
			Vector3 dpos = doorChunks[i].position;
			
			if( deltaT > ( 0.25f * i ) )
			{
				dpos.y = Mathf.Lerp( 10f, 0f, 0.25f * i );
			}
			else
			{
				dpos.y = Mathf.Lerp( 10f, 0f, deltaT );
			}
			
			doorChunks[i].position = dpos;
		}
	}
	
	private void UpdateClosingHorizontalSplit( float deltaT )
	{
		// Chunks 2 and 3 mirror 0 and 1 across x = 0; at deltaT 0.5 they sit at ±3.6 and ±2.7.
		// Mathf.Lerp clamps, so deltaT past 1 holds the final pose.
		float dpos1 = Mathf.Lerp( -4.5f, -2.7f, deltaT );
		float dpos2 = Mathf.Lerp( -4.9f, -0.5f, deltaT );
		doorChunks[0].position = new Vector3( dpos1, doorChunks[0].position.y, doorChunks[0].position.z );
		doorChunks[1].position = new Vector3( dpos2, doorChunks[1].position.y, doorChunks[1].position.z );
		doorChunks[2].position = new Vector3( -dpos1, doorChunks[2].position.y, doorChunks[2].position.z );
		doorChunks[3].position = new Vector3( -dpos2, doorChunks[3].position.y, doorChunks[3].position.z );
	}

	//! Set door state to closed
	public void Close ()
	{
		doorState = State.CLOSING;
	}
	
	/// <summary>
	/// accumtime is kept, so changing this mid-countdown shifts both the indicator fraction and the
	/// moment of closing.
	/// </summary>
	public void SetTimeToClose( float ttc )
	{
		timeToClose = ttc;
	}
	
	public float GetTotalTime()
	{
		return timeToClose;
	}
	
	public float GetTimeLeft()
	{
		// Equals timeToClose minus accumtime: with 8 s total and 3 s elapsed it gives 5; once
		// closing starts it can be slightly negative by the last frame's overshoot.
		return timeToClose - ( accumtime / timeToClose ) * timeToClose;
	}
}
