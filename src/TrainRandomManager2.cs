/*
 * Builds an endless track of chunk units along +z ahead of the player and removes those left
 * behind. Every frame it finds the chunk the player stands in, announces wagon changes, and checks
 * distance for level-ups. When the current wagon's inner-door timer runs out, it slides that wagon
 * and the character backward. Once a second during action play it may insert a bonus group, tops
 * the track up and removes passed chunks. The OnActionGameReset event rebuilds everything through
 * reset.
 */
using System.Collections.Generic;
using UnityEngine;
public class TrainRandomManager2 : MonoBehaviour
{
    /// <summary>
    /// Chunk creation and removal run once per second of action play instead of every frame.
    /// </summary>
    private const float CHECK_TIME = 1f;
    private const int METERS_TO_CHANGE_LEVEL = 1500;
    /// <summary>
    /// Also the group index used for the prize chunk, one past GRP0 to GRP9.
    /// </summary>
    public const int MAX_LEVEL_CAP = 10;

    // Train properties
    private const float wagonAcceleration = 0.5f;
    private const float minSpeed = 5f;
    /// <summary>
    /// A speed equal to this marks a wagon that has not started moving; the first timed-out frame
    /// jumps to minSpeed.
    /// </summary>
    private const float constantSpeed = 0f;

    /// <summary>
    /// The track is kept at least this far ahead of the player.
    /// </summary>
    public float minDistanceToCreateNewChunk = 300f;

    /// <summary>
    /// Active chunks in the order they were appended, so their z rises along the list.
    /// </summary>
    private List<LevelChunkUnit> listOfChunkUnits = new List<LevelChunkUnit>();

    private int relLevelNum;
    private int initialLevelNum;

    public SettingId sid;

    public Material defConnMaterial;
    public Material defInnerMaterial;
    public Material defOuterMaterial;
    public float sepBetweenChunks;
    public Material[] lvlMaterial;
    public Material lvlBonusMaterial;

    private TrainRandomAssets rndAsset;
    private LevelRandomPattern pattern;

    private int lastChunkNum = 0;
    /// <summary>
    /// The z where the next chunk will be placed.
    /// </summary>
    private float endPosZ = 0f;
    private int curLevelNum;
    private float accumTime;
    /// <summary>
    /// Counts non-connector chunks placed since the last initLevel; each chunk receives the count
    /// when it is built.
    /// </summary>
    private int wagonNumber;
    /// <summary>
    /// A bonus group is appended once the token count exceeds this.
    /// </summary>
    public int TokenCountToActivateBonusChunk = 10;
    private LevelChunkUnit currentUnit;
    private LevelInnerDoor levelInnerDoor;
    private float speed;
    private bool IsBonusActive;
    private bool IsTutorialActive;

    public LevelChunkUnit CurrentChunk
    {
        get
        {
            return currentUnit;
        }
    }

    private int initialDistance;
    private bool lastOneWasConnector;


    private static TrainRandomManager2 instance = null;
    /// <summary>
    /// Falls back to a scene search when Awake has not set the instance yet.
    /// </summary>
    public static TrainRandomManager2 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<TrainRandomManager2>();
            }
            return instance;
        }
    }
 
    public float Speed
    {
        get
        {
            return speed;
        }
    }

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        pattern = new LevelRandomPattern(sid);
        rndAsset = GetComponent<TrainRandomAssets>();

        curLevelNum = 0;
        initLevel(false);


        // Later rebuilds are driven by this event through reset.
        GameEventDispatcher.AddListener("OnActionGameReset", onActionGameReset);

        currentUnit = null;
        levelInnerDoor = null;
    }

    // Update is called once per frame
    void Update()
    {
        if (!CharHelper.GetPlayer())
        {
            return;
        }

        Transform playerT = CharHelper.GetPlayerTransform();

        // Outside action play the timer is zeroed, so the first check comes a full second after
        // play resumes.
        if (GameManager.Instance.CurrentGameState != GameState.ACTION_GAME)
        {
            accumTime = 0f;
            return;
        }

        accumTime += Time.deltaTime;
        if (accumTime > CHECK_TIME)
        {
            // The bonus is appended before the regular top-up so it follows directly on the
            // current end of the track.
            createBonusChunksIfNecessary();
            accumTime = 0f;

            createAdditionalChunksIfNecessary();
            destroyPreviousChunksIfNecessary();

            LblChunks.SetValue(listOfChunkUnits.Count.ToString());
        }

        checkDistanceToLevelUp();

        // Finds the chunk whose span from z to z plus its length holds the player; on a change,
        // speed is reset, that chunk's door is looked up and a wagon-change event is sent.
        for (int ndx = 0; ndx < listOfChunkUnits.Count; ndx++)
        {
            if (listOfChunkUnits[ndx].transform.position.z <= playerT.position.z)
            {
                if (playerT.position.z <= listOfChunkUnits[ndx].transform.position.z + listOfChunkUnits[ndx].chunkLength)
                {
                    if (currentUnit != listOfChunkUnits[ndx])
                    {
                        speed = constantSpeed;

                        currentUnit = listOfChunkUnits[ndx];
                        levelInnerDoor = currentUnit.GetComponentInChildren<LevelInnerDoor>();
                        GameEventDispatcher.Dispatch(this, new OnPlayerChangedWagon(currentUnit));
                    }

                }
            }
        }

        if (currentUnit != null && levelInnerDoor != null)
        {
            {
                float tl = levelInnerDoor.GetTimeLeft();

                // When the door time runs out on a non-connector wagon, its items are frozen and
                // it slides toward −z, starting at minSpeed and gaining 0.5 per second; example:
                // after 2 seconds the speed is 5 + 1 = 6.
                if (tl <= 0f && !currentUnit.IsConnector)
                {
                    currentUnit.FreezeItemPositions();
                    if (speed == constantSpeed)
                    {
                        speed = minSpeed;
                    }
                    else
                    {
                        speed += wagonAcceleration * Time.deltaTime;
                    }

                    currentUnit.transform.position -= Vector3.forward * speed * Time.deltaTime;
                    // The character controller moves by the same amount so it rides along with the
                    // wagon.
                    CharHelper.GetCharacterController().transform.position -= Vector3.forward * TrainRandomManager2.Instance.Speed * Time.deltaTime;
                }
            }

        }
    }

    private void initLevel(bool isRevive)
    {
        accumTime = 0f;

        lastChunkNum = 0;
        endPosZ = 0f;

        LevelChunkUnit[] chunks = GetComponentsInChildren<LevelChunkUnit>();

        // The loop only looks at the first child chunk and keeps it when it can be disabled;
        // endPosZ then starts at that chunk's length.
        for (int i = 0; i < 1; i++)
        {
            if (chunks[i].CanBeDisabled)
            {
                listOfChunkUnits.Add(chunks[i]);
                endPosZ += chunks[i].chunkLength; ;
            }
            else
            {
                break;
            }
        }

        initialLevelNum = 0;
        // A revive keeps the current level and the bonus flag; a fresh start returns to level 0
        // and allows one bonus again.
        if (!isRevive)
        {
            curLevelNum = initialLevelNum;
            IsBonusActive = true;
        }

        wagonNumber = 0;
    }

    private void createBonusChunksIfNecessary()
    {
        if (!IsBonusActive)
            return;

        if (GameManager.Instance.CurrentGameSubState != GameSubState.PLAY_FOR_MONEY)
            return;

        if (!CharHelper.GetPlayer())
        {
            return;
        }

        // The bonus group is added at most once per fresh start, when the token count passes the
        // threshold.
        if (IsBonusActive && TorvaDorTokenManager.Instance.TokensOldCount() > TokenCountToActivateBonusChunk)
        {
            appendBonus();
            IsBonusActive = false;
        }
    }

    private void createTutorialChunksIfNecessary()
    {
        if (!IsTutorialActive)
            return;

        if (!CharHelper.GetPlayer())
        {
            return;
        }

        appendTutorial();
        IsTutorialActive = false;
    }

    private void createAdditionalChunksIfNecessary()
    {
        if (!CharHelper.GetPlayer())
        {
            return;
        }

        Transform playerT = CharHelper.GetPlayerTransform();

        LevelRandomUnitType randType;
        float distToGo = endPosZ - playerT.position.z;
        // Appends until the track ends far enough ahead; example: player at z 100, endPosZ 350 and
        // a minimum of 300 give 250, so another chunk is added.
        while (distToGo < minDistanceToCreateNewChunk)
        {
            // The second argument tells the pattern whether the previous pick was not a connector.
            randType = pattern.GetRandomUnitType(curLevelNum, !lastOneWasConnector);
            lastOneWasConnector = (randType == LevelRandomUnitType.CON0);
            appendChunkToPath(randType);

            distToGo = endPosZ - playerT.position.z;
        }
    }

    private void destroyPreviousChunksIfNecessary()
    {
        if (!CharHelper.GetPlayer())
        {
            return;
        }

        Transform playerT = CharHelper.GetPlayerTransform();

        List<LevelChunkUnit> disable = null;

        for (int ndx = 0; ndx < listOfChunkUnits.Count; ndx++)
        {
            // A chunk counts as passed once its end is more than 5 units behind the player; chunks
            // that can be disabled are deactivated and stay in the list, others are destroyed and
            // removed after the loop so the indices stay intact.
            if (playerT.position.z - 5f > listOfChunkUnits[ndx].transform.position.z + listOfChunkUnits[ndx].chunkLength)
            {
                if (disable == null)
                {
                    disable = new List<LevelChunkUnit>();
                }

                listOfChunkUnits[ndx].RecyclePickups();
                if (listOfChunkUnits[ndx].CanBeDisabled)
                {
                    listOfChunkUnits[ndx].gameObject.SetActive(false);
                }
                else
                {
                    disable.Add(listOfChunkUnits[ndx]);
                    GameObject.DestroyImmediate(listOfChunkUnits[ndx].gameObject);
                }
            }
        }

        if (disable != null)
        {
            for (int ndx = 0; ndx < disable.Count; ndx++)
            {
                listOfChunkUnits.Remove(disable[ndx]);
            }
        }
    }

    /// <summary>
    /// Clears all chunks and reinitializes; on a first user flow a tutorial group comes first and
    /// then the top-up, otherwise a fresh start forces a level event and the track is filled on a
    /// revive or when createChunks is set.
    /// </summary>
    public void reset(bool isRevive, bool createChunks)
    {
        destroyChunksIfNecessary();
        initLevel(isRevive);

        IsTutorialActive = PlayerAccount.Instance.FirstUserFlow; 
        

        if (IsTutorialActive)
        {
            createTutorialChunksIfNecessary();
            createAdditionalChunksIfNecessary();
        }
        else
        {
            if (!isRevive)
            {
                checkDistanceToLevelUp(true);
            }

            if (isRevive || createChunks)
            {
                createAdditionalChunksIfNecessary();
            }
        }
    }


    public void RecyclePickups()
    {
        for (int i = 0; listOfChunkUnits.Count > i; i++)
        {
            LevelChunkUnit chunk = listOfChunkUnits[i];
            chunk.RecyclePickups();
        }
    }

    private void destroyChunksIfNecessary()
    {
        // Drains the list from the front; chunks that can be disabled are reactivated, the rest
        // are destroyed.
        while (listOfChunkUnits.Count > 0)
        {
            LevelChunkUnit chunk = listOfChunkUnits[0];
            chunk.RecyclePickups();

            listOfChunkUnits.RemoveAt(0);

            if (chunk.CanBeDisabled)
            {
                chunk.gameObject.SetActive(true);
            }
            else
            {
                GameObject.DestroyImmediate(chunk.gameObject);
            }
        }
    }

    private void appendChunkToPath(LevelRandomUnitType unitType)
    {
        switch (unitType)
        {
            case LevelRandomUnitType.CON0:
                putGO(rndAsset.GetConnector(0));
                break;
            case LevelRandomUnitType.GRP0:
                putGO(rndAsset.GetGroupChunk(0));
                break;
            case LevelRandomUnitType.GRP1:
                putGO(rndAsset.GetGroupChunk(1));
                break;
            case LevelRandomUnitType.GRP2:
                putGO(rndAsset.GetGroupChunk(2));
                break;
            case LevelRandomUnitType.GRP3:
                putGO(rndAsset.GetGroupChunk(3));
                break;
            case LevelRandomUnitType.GRP4:
                putGO(rndAsset.GetGroupChunk(4));
                break;
            case LevelRandomUnitType.GRP5:
                putGO(rndAsset.GetGroupChunk(5));
                break;
            case LevelRandomUnitType.GRP6:
                putGO(rndAsset.GetGroupChunk(6));
                break;
            case LevelRandomUnitType.GRP7:
                putGO(rndAsset.GetGroupChunk(7));
                break;
            case LevelRandomUnitType.GRP8:
                putGO(rndAsset.GetGroupChunk(8));
                break;
            case LevelRandomUnitType.GRP9:
                putGO(rndAsset.GetGroupChunk(9));
                break;
            case LevelRandomUnitType.PRIZES:
                // Prize chunks use group index 10 and get the bonus material.
                putGO(rndAsset.GetGroupChunk(MAX_LEVEL_CAP), true);
                break;
        }
    }

    private void appendBonus()
    {
        putGO(rndAsset.GetGroupBonus(), true);
    }

    private void appendTutorial()
    {
        putGO(rndAsset.GetGroupTutorial());
    }

    /// <summary>
    /// Places each chunk of the group one after another; example: endPosZ 100, a gap of 2 and a
    /// length of 50 put the chunk at z 102 and move endPosZ to 152.
    /// </summary>
    private void putGO(GameObject go, bool isBonus = false)
    {
        LevelRandomGroup grp = go.GetComponent<LevelRandomGroup>();
        LevelRandomSet set = go.GetComponent<LevelRandomSet>();


        if (set != null)
        {
            set.RandomizeSet();
        }

        LevelChunkUnit chunk;
        for (int ndx = 0; ndx < grp.GetChunkCount(); ndx++)
        {
            chunk = grp.GetChunkUnit(ndx);
            chunk.originalChunkName = grp.name;

            if (chunk.IsConnector == false)
            {
                wagonNumber++;
            }

            chunk.name = string.Format("Chunk{0}", ++lastChunkNum);

            chunk.transform.parent = transform;
            chunk.transform.position = new Vector3(0f, 0f, endPosZ + sepBetweenChunks);

            // lvlMaterial needs an entry for every level from 0 to 9.
            chunk.InstantiateParts(!isBonus ? lvlMaterial[curLevelNum] : lvlBonusMaterial, isBonus, wagonNumber);
            chunk.PlacePickups();

            chunk.InstantiateItems();

            endPosZ += sepBetweenChunks + chunk.chunkLength;

            listOfChunkUnits.Add(chunk);

            // Destroy is deferred to the end of the frame, so later passes of the loop can still
            // read grp.
            GameObject.Destroy(grp.gameObject);
        }
    }

    private void onActionGameReset(object sender, GameEvent e)
    {
        reset((e as OnActionGameReset).isRevive, (e as OnActionGameReset).createChunks);
    }

    private void checkDistanceToLevelUp(bool force = false)
    {
        int relOldLevelNum = relLevelNum;

        if (DistanceManager.Instance != null)
        {
            // Integer division; example: 3200 meters at 1500 per level gives level 2.
            relLevelNum = (DistanceManager.Instance.Distance + initialDistance) / METERS_TO_CHANGE_LEVEL;
        }
        else
        {
            relLevelNum = 0;
        }

		if(relLevelNum != relOldLevelNum)
        {
            Debug.Log ("----- Level Up: " + relLevelNum);
        }

        // Capped at 9 so the level stays inside the material and group ranges.
        if (relLevelNum >= MAX_LEVEL_CAP)
        {
            relLevelNum = 9;
        }

        // The level and its event change only when the level rises or a reset forces it.
        if (relLevelNum > relOldLevelNum || force)
        {
            curLevelNum = initialLevelNum + relLevelNum;
            GameEventDispatcher.Dispatch(this, new OnLevelRandomRaise(curLevelNum, force));
        }
    }

    public Material GetCurrentLevelMaterial()
    {
        return lvlMaterial[curLevelNum];
    }


}
