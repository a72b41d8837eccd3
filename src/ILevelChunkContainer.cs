/*
 * Gives level-building code a chunk's nodes, their LevelChunkUnit bases, a default length, an end
 * object and a material.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ILevelChunkContainer {
	List<GameObject> GetNodes();
	List<LevelChunkUnit> GetNodeBases();
	float GetDefLength();
	GameObject GetEnder();
	Material GetMaterial();
}
