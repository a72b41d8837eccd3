/*
 * Scrolls a ring of randomly chosen scenery chunks past the player along z. Initialize
 * instantiates one chunk per slot, and ResetChunks lays them end to end centred on z 0. Each frame
 * Update moves every chunk's tracked z back by Speed, hides chunks far enough behind the player,
 * and wraps chunks more than half the ring's length behind forward by the full length.
 */
using UnityEngine;

public class DecorationManager : MonoBehaviorSingleton<DecorationManager> {

    public GameObject[] prefabs;

    public int chunkCount = 30;
    public float chunkLength = 50;
    public float Speed = 100;
    public float chunkLengthMultiplyOnNotActionGame = 1.7f;

    private DecorationChunk[] chunks;
    /// <summary>
    /// Half the ring length on z; it stays zero until ResetChunks runs, and Update skips while it
    /// is zero.
    /// </summary>
    private Vector3 initialPos;

    protected override void Initialize() {
        chunks = new DecorationChunk[chunkCount];

        for (int i = 0; i < chunkCount; i++) {
            int prefabIndex = Random.Range(0, prefabs.Length);
            if (prefabs[prefabIndex]) {
                GameObject chunk = Instantiate(prefabs[prefabIndex]);
                chunks[i] = chunk.GetComponent<DecorationChunk>();
                chunks[i].gameObject.SetActive(false);
            }
            else {
                Debug.LogError("DecorationManager.Initialize() has a chunk empty index: " + i.ToString());
            }
        }

        ResetChunks();

        GameEventDispatcher.AddListener("OnActionGameReset", onActionGameReset);
    }

    public void ResetChunks() {
        float offset = 0;
        for (int i = 0; i < chunkCount; i++) {
            if (chunks[i]) {
                chunks[i].gameObject.SetActive(true);
                // With 30 chunks of length 50, the first starts at z -750 and the last at 700.
                chunks[i].transform.position = new Vector3(0, 0, offset - chunkLength * chunkCount / 2);
                chunks[i].CurrentPositionZ = chunks[i].transform.position.z;
            }
            else {
                Debug.LogError("DecorationManager.ResetChunks() has a chunk empty index: " + i.ToString());
            }

            offset += chunkLength;
        }

        initialPos = new Vector3(0.0f, 0.0f, chunkLength * chunkCount / 2);
    }

    public void Update() {
        if (!CharHelper.GetPlayer() || initialPos == Vector3.zero) {
            return;
        }

        Transform playerT = CharHelper.GetPlayerTransform();

        float distance;
        Vector3 position;

        bool isActionGame = GameManager.Instance.CurrentGameState == GameState.ACTION_GAME;

        for (int i = 0; i < chunkCount; i++) {
            if (!chunks[i]) {
                continue;
            }

            // Inactive chunks keep moving through CurrentPositionZ, so their slot stays in step
            // with the others.
            chunks[i].CurrentPositionZ -= Speed * Time.deltaTime;

            if (chunks[i].gameObject.activeSelf) {
                distance = chunks[i].ChunkLenght;
                // Outside the action game chunks stay visible chunkLengthMultiplyOnNotActionGame
                // times further behind the player.
                if (!isActionGame) {
                    distance *= chunkLengthMultiplyOnNotActionGame;
                }

                if (playerT.position.z - distance > chunks[i].CurrentPositionZ) {
                    chunks[i].gameObject.SetActive(false);
                }
                else {
                    position = chunks[i].transform.position;
                    position.z = chunks[i].CurrentPositionZ;
                    chunks[i].transform.position = position;
                }
            }

            // With the defaults, a chunk more than 750 behind the player moves 1500 forward, from
            // -751 to 749 for a player at z 0.
            if (playerT.position.z - initialPos.z > chunks[i].CurrentPositionZ) {
                chunks[i].CurrentPositionZ += initialPos.z * 2;
                position = chunks[i].transform.position;
                position.z = chunks[i].CurrentPositionZ;
                chunks[i].transform.position = position;
                chunks[i].gameObject.SetActive(true);
            }
        }
    }

    private void onActionGameReset(object sender, GameEvent e) {
        ResetChunks();
    }
}
