/*
 * Collects child LevelChunkUnit components once, caching them and their count, and hands them out
 * by index.
 */
using UnityEngine;


public class LevelRandomGroup : MonoBehaviour {

	LevelChunkUnit[] bases = null;
	private int chunkCount;

	// Use this for initialization
	void Start () {
		getBases();
	}

	void getBases(){
		if(bases==null){
			bases = GetComponentsInChildren<LevelChunkUnit>();
			chunkCount = bases.Length;
		}
	}


	public int GetChunkCount(){
		// Fills the cache if this is called before Start.
		getBases();
		return chunkCount;
	}

	public LevelChunkUnit GetChunkUnit(int chunkNum){
		return bases[chunkNum];		
	}



}
