/*
 * On the first enable, merges all child meshes into one combined mesh per distinct material name,
 * reducing separate renderers. combineMesh groups child MeshRenderers by sharedMaterial name and
 * collects each child MeshFilter whose GameObject name lacks "dontcombine" into its material's
 * list. addMeshFilterToCombineList records each mesh with its transform, then removes the original
 * filter and renderer. Each group then gets a new child object holding the combined mesh and that
 * material. The combined flag limits the merge to once per component lifetime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DecorationChunk : MonoBehaviour 
{
	public float ChunkLenght;
	public float CurrentPositionZ;
	public bool combineMeshes = true;
	public bool carryZPosFromParents = true;

	private List<string> materialNames;
	private List<Material> materials;
	private GameObject[] gos;
    private bool combined = false;

    void OnEnable()
    {
        if (combineMeshes && combined == false)
        {
            this.combineMesh();
            combined = true;
        }
    }

	private void combineMesh()
	{
        materialNames = new List<string>();
        materials = new List<Material>();
		MeshRenderer[] renderers = base.gameObject.GetComponentsInChildren<MeshRenderer>();
		for (int i = 0; i < renderers.Length; ++i)
		{
			// Materials are grouped by name, not reference, so two materials sharing a name fall
			// into one group rendered with whichever was found first.
			if (!materialNames.Contains(renderers[i].sharedMaterial.name))
			{
				materialNames.Add (renderers[i].sharedMaterial.name);
				materials.Add(renderers[i].sharedMaterial);
			}
		}
		// Index j lines up across combineList, materialNames and materials, which ties each
		// combined mesh to its material at the end.
		List<CombineInstance>[] combineList = new List<CombineInstance>[materialNames.Count];
		MeshFilter[] meshFilters = base.gameObject.GetComponentsInChildren<MeshFilter>();
		for (int i = 0; i < meshFilters.Length; ++i)
		{
			for (int j = 0; j < materialNames.Count; ++j)
			{
				if (combineList[j] == null)
				{
					combineList[j] = new List<CombineInstance>();
				}
				// Objects whose name contains "dontcombine" keep their own filter and renderer and
				// render separately.
				if (!(meshFilters[i].gameObject.name.Contains ("dontcombine")))
				{
					if (String.Compare(meshFilters[i].gameObject.GetComponent<MeshRenderer>().sharedMaterial.name, materialNames[j]) == 0)
					{
						// With carryZPosFromParents set, the parent's local z is added, e.g. a
						// child at local z 2 under a parent at local z 10 is baked at world z 12.
						float carryOffset = (carryZPosFromParents) ? meshFilters[i].gameObject.transform.parent.localPosition.z : 0f;
						addMeshFilterToCombineList(meshFilters[i].gameObject, combineList[j], carryOffset);	
					}
				}
			}
		}
		for (int i = 0; i < combineList.Length; ++i)
		{
			// These objects are created after both GetComponentsInChildren calls, so they are not
			// themselves collected for combining.
			GameObject newGameObject = new GameObject(string.Format("CombinedInstance{0}", i));
			newGameObject.transform.parent = base.gameObject.transform;
			MeshFilter meshFilter = newGameObject.AddComponent<MeshFilter>();
			MeshRenderer meshRenderer = newGameObject.AddComponent<MeshRenderer>();
			var combine_pre_alloc = new CombineInstance[combineList[i].Count];
			int j = 0;
			while (j < combine_pre_alloc.Length)
			{
				combine_pre_alloc[j] = combineList[i][j];
				++j;
			}
			meshFilter.mesh = new Mesh();
			meshFilter.mesh.CombineMeshes(combine_pre_alloc);
			meshRenderer.sharedMaterial = materials[i];
			meshFilter.sharedMesh.Optimize();
		}
        base.gameObject.transform.gameObject.SetActive(true);
	}

	private void addMeshFilterToCombineList(GameObject go, List<CombineInstance> combineList, float addZOffset = 0f)
	{
		MeshFilter mf = go.GetComponent<MeshFilter>();
		if (mf == null)
		{
			return;
		}
		CombineInstance data;
		data = default(CombineInstance);
		data.mesh = mf.sharedMesh;
		Vector3 oldPos = mf.transform.position;
		// The object is moved for a moment so its world z equals its local z plus the offset, the
		// matrix is captured, and the old position is put back.
		mf.transform.position = new Vector3(mf.transform.position.x, mf.transform.position.y, mf.transform.localPosition.z + addZOffset);
		data.transform = mf.transform.localToWorldMatrix ;
		mf.transform.position = oldPos;
		// Unity's Destroy takes effect at the end of the frame, so the components are still
		// readable during the rest of this pass.
		UnityEngine.Object.Destroy(mf);
		UnityEngine.Object.Destroy(go.GetComponent<MeshRenderer>());
		combineList.Add(data);
	}
}
