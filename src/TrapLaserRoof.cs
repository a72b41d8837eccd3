/*
 * Moves two groups of roof lasers back and forth along local z between -88 and 0 while the player
 * is near this trap on the z axis. OnEnable places each group at its configured start and caches
 * the player transform. Update then shifts every laser in a group by speed times frame time in
 * that group's direction. The direction reverses once the group's first laser reaches an end. The
 * lower and upper groups each have their own speed, start and direction, so they can move out of
 * step.
 */
using UnityEngine;

public class TrapLaserRoof : ItemTrap
{
    /// <summary>
    /// Bounds are tested only on each group's first laser, so lasers in a group should share z to
    /// stay within them.
    /// </summary>
    private const float minZMovement = -88.0f;
    private const float maxZMovement = 0.0f;

    public float startMovementOnPlayerDistanceAt = 80.0f;
    public GameObject[] lowerLasers;
    public float lowerSpeed = 1.0f;
    /// <summary>
    /// Begin starts at -88, Mid at -44 and End at 0; any other value picks a random z between the
    /// bounds.
    /// </summary>
    public LaserStartPos lowerStartPos = LaserStartPos.Mid;
    public LaserDirection lowerLaserDir;
    public GameObject[] upperLasers;
    public float upperSpeed = 1.0f;
    public LaserStartPos upperStartPos = LaserStartPos.Mid;
    public LaserDirection upperLaserDir = LaserDirection.Backward;
    /// <summary>
    /// May be null when no player exists at enable time; Update fetches it again while null.
    /// </summary>
    private Transform playerT;
    
	void Start()
	{
		
	}
    
    void OnEnable()
    {
        // Set start position
        float zLower;
        if (this.lowerStartPos == LaserStartPos.Begin)
        {
            zLower = minZMovement;   
        }
        else if (this.lowerStartPos == LaserStartPos.Mid)
        {
            // (0 + -88) / 2 gives -44.
            zLower = (maxZMovement + minZMovement) / 2;
        }
        else if (this.lowerStartPos == LaserStartPos.End)
        {
            zLower = maxZMovement;
        }
        else
        {
            // Any start value other than Begin, Mid or End falls through to a random z.
            zLower = Random.Range(minZMovement, maxZMovement);
        }

        // Move lower lasers
        for (int i = 0; i < this.lowerLasers.Length; i++)
        {
            // Only z changes, so each laser keeps its own x and y.
            this.lowerLasers[i].transform.localPosition = new Vector3(this.lowerLasers[i].transform.localPosition.x, this.lowerLasers[i].transform.localPosition.y, zLower);
        }

        // Move upper lasers
        float zUpper;
        if (this.upperStartPos == LaserStartPos.Begin)
        {
            zUpper = minZMovement;
        }
        else if (this.upperStartPos == LaserStartPos.Mid)
        {
            zUpper = (maxZMovement + minZMovement) / 2;
        }
        else if (this.upperStartPos == LaserStartPos.End)
        {
            zUpper = maxZMovement;
        }
        else
        {
            zUpper = Random.Range(minZMovement, maxZMovement);
        }

        // Move upper lasers 
        for (int i = 0; i < this.upperLasers.Length; i++)
        {
            this.upperLasers[i].transform.localPosition = new Vector3(this.upperLasers[i].transform.localPosition.x, this.upperLasers[i].transform.localPosition.y, zUpper);
        }

        // Get player position
         this.playerT = CharHelper.GetPlayerTransform();
    }

	/// <summary>
	/// Distance is measured along z only. With the trap at z 100 and the default 80: a player at z
	/// 30 gives 70 and the lasers move; at z 15 it gives 85 and they stop where they are.
	/// </summary>
	void Update()
	{
        // Must have player
        if (this.playerT == null)
        {
            this.playerT = CharHelper.GetPlayerTransform();
        }

        // Move when player position is near us
        if (Mathf.Abs(this.playerT.position.z - this.transform.position.z) <= this.startMovementOnPlayerDistanceAt)
        {
            // Move lower lasers
            for (int i = 0; i < this.lowerLasers.Length; i++)
            {
                // Each frame moves by frame time times speed, e.g. 1/60 of a unit at speed 1 and
                // 60 fps; Backward subtracts instead of adding.
                this.lowerLasers[i].transform.localPosition = new Vector3(
                    this.lowerLasers[i].transform.localPosition.x,
                    this.lowerLasers[i].transform.localPosition.y,
                    this.lowerLasers[i].transform.localPosition.z + Time.deltaTime * this.lowerSpeed * (this.lowerLaserDir == LaserDirection.Forward ? 1.0f : -1.0f));
            }

            // Move upper lasers 
            for (int i = 0; i < this.upperLasers.Length; i++)
            {
                this.upperLasers[i].transform.localPosition = new Vector3(
                    this.upperLasers[i].transform.localPosition.x,
                    this.upperLasers[i].transform.localPosition.y,
                    this.upperLasers[i].transform.localPosition.z + Time.deltaTime * this.upperSpeed * (this.upperLaserDir == LaserDirection.Forward ? 1.0f : -1.0f));
            }

            // Update lower lasers direction
            if (this.lowerLasers.Length > 0)
            {
                // The check runs after the move, so a group can pass a bound by up to one frame's
                // step before turning. E.g. at -0.01 with a 0.02 step it reaches 0.01, then
                // reverses.
                if (this.lowerLaserDir == LaserDirection.Forward)
                {
                    // Limit forward
                    if (this.lowerLasers[0].transform.localPosition.z >= maxZMovement)
                    {
                        this.lowerLaserDir = LaserDirection.Backward;
                    }
                }
                else if (this.lowerLaserDir == LaserDirection.Backward)
                {
                    // Limit backward
                    if (this.lowerLasers[0].transform.localPosition.z <= minZMovement)
                    {
                        this.lowerLaserDir = LaserDirection.Forward;
                    }
                }
            }

            // Update upper lasers direction
            if (this.upperLasers.Length > 0)
            {
                // Upper lasers follow the same rule, using their own first laser.
                if (this.upperLaserDir == LaserDirection.Forward)
                {
                    // Limit forward
                    if (this.upperLasers[0].transform.localPosition.z >= maxZMovement)
                    {
                        this.upperLaserDir = LaserDirection.Backward;
                    }
                }
                else if (this.upperLaserDir == LaserDirection.Backward)
                {
                    // Limit backward
                    if (this.upperLasers[0].transform.localPosition.z <= minZMovement)
                    {
                        this.upperLaserDir = LaserDirection.Forward;
                    }
                }
            }
        }
	}
}
