/*
 * A named pool of copies of one prefab. Create hands out a spare copy, or a new one when none is
 * left, active and placed under the given parent with the prefab's local position and rotation.
 * PoolGameObject.Recycle gives it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Pool
{
	public string name;
	public GameObject prefab;
	public int size;

	[NonSerialized]
	private Transform root;
	[NonSerialized]
	private List<PoolGameObject> spare;

	/// <summary>
	/// Made on first use, as a pool may be asked for a copy before its manager has woken.
	/// </summary>
	private List<PoolGameObject> Spare
	{
		get
		{
			if (spare == null)
			{
				spare = new List<PoolGameObject>();
			}
			return spare;
		}
	}

	/// <summary>
	/// Makes the first copies, kept inactive under root.
	/// </summary>
	public void Fill(Transform root)
	{
		this.root = root;
		for (int i = 0; i < size; i++)
		{
			Return(NewObject());
		}
	}

	public PoolGameObject Create()
	{
		return Create(null);
	}

	public PoolGameObject Create(Transform parent)
	{
		PoolGameObject pgo;
		if (Spare.Count > 0)
		{
			pgo = Spare[Spare.Count - 1];
			Spare.RemoveAt(Spare.Count - 1);
		}
		else
		{
			pgo = NewObject();
		}
		Transform t = pgo.transform;
		t.SetParent(parent, false);
		t.localPosition = prefab.transform.localPosition;
		t.localRotation = prefab.transform.localRotation;
		pgo.gameObject.SetActive(true);
		return pgo;
	}

	public void Return(PoolGameObject pgo)
	{
		if (Spare.Contains(pgo))
		{
			return;
		}
		pgo.gameObject.SetActive(false);
		pgo.transform.SetParent(root, false);
		Spare.Add(pgo);
	}

	private PoolGameObject NewObject()
	{
		GameObject go = UnityEngine.Object.Instantiate(prefab);
		go.name = prefab.name;
		PoolGameObject pgo = go.GetComponent<PoolGameObject>();
		if (pgo == null)
		{
			pgo = go.AddComponent<PoolGameObject>();
		}
		pgo.pool = this;
		return pgo;
	}
}
