/*
 * Keeps a fixed pool of rail pieces tiled along the z axis around the player and slides them
 * backwards each frame so the track appears to move. Awake builds the pool once and calls Reset,
 * which lays the pieces end to end. Update then places every piece again relative to the player,
 * and the OnActionGameReset event reruns the layout.
 */
using UnityEngine;

public class RailManager : MonoBehaviour {

	#region instance variables
	public GameObject Prefab;
	
	public int Count = 10;
	
	/// <summary>
	/// Pool of Count pieces created once in Awake and reused; pieces are moved and toggled, never
	/// destroyed.
	/// </summary>
	private GameObject[] chunks;
	
	public float RailLength = 30;

    /// <summary>
    /// After Reset this is RailLength*Count past the first piece, for example 300 for 10 pieces of
    /// 30.
    /// </summary>
    private float endPosZ = 0;
	
	private float offsetPosZ = 0;
	
	public float Speed = 100;

    public int CountOfRailsToRemovedInActionGame = 4;
	
	#endregion
	
	#region main interface
	
	void Awake()
	{
		chunks = new GameObject[Count];

		for(int i = 0; i<Count; i++)
		{
			chunks[i] = Instantiate(Prefab);

            chunks[i].SetActive(false);
		}
		
		Reset();

        GameEventDispatcher.AddListener("OnActionGameReset", onActionGameReset);
    }
    public void Reset()
    {
        endPosZ = 0;
        offsetPosZ = 0;

        for(int i = 0; i<Count; i++)
        {
            chunks[i].SetActive(true);

            // Centres the strip on z = 0: with 10 pieces of 30, the first sits at -150 and the
            // last at 120.
            chunks[i].transform.position = new Vector3(0, 0, endPosZ - RailLength*Count/2);

            endPosZ += RailLength;

        }
    }
	
	void Update()
	{
        if (CharHelper.GetPlayer() == null)
        {
            return;
        }

		offsetPosZ -= Speed*Time.deltaTime;
		
		// Keeps the scroll offset in (-RailLength, 0] when a frame moves less than one piece, so
		// the strip slides back by part of a piece and then snaps forward.
		if(offsetPosZ <= -RailLength)
		{
			offsetPosZ += RailLength;
		}

		Transform player = CharHelper.GetPlayerTransform();
		
		Vector3 posChunk = Vector3.zero;
		posChunk.z = player.position.z + offsetPosZ - RailLength*Count/2;

		for(int i = 0; i<Count; i++)
		{
			if(player.position.z - 5 > posChunk.z + RailLength + RailLength*Count/2)
			{
				posChunk.z = player.position.z + endPosZ + offsetPosZ - RailLength*Count/2 ;

				endPosZ += RailLength;
			}

            // During the action game the first CountOfRailsToRemovedInActionGame pieces, the
            // rearmost ones, are hidden; in any other state every piece is shown and placed.
            if (i >= CountOfRailsToRemovedInActionGame || GameManager.Instance.CurrentGameState != GameState.ACTION_GAME)
            {                
                if (!chunks[i].activeSelf)
                {
                    chunks[i].SetActive(true);
                }

                chunks[i].transform.position = posChunk;
            }
            else
            {
                if (chunks[i].activeSelf)
                {
                    chunks[i].SetActive(false);
                }
            }
			
			posChunk.z += RailLength;
		}
	}
	
	#endregion instance methods

    private void onActionGameReset(object sender, GameEvent e)
    {
        Reset();
    }
}
