using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Object pool that extends itself if we're out of objects.
/// This pool just instantiates and destroys gameObjects.
/// </summary>
public class ExtendablePool<T> where T : MonoBehaviour, PoolableObject<T> {

	private List<T> pool = new List<T>();					//The pool itself.
	private List<PoolListener<T>> listeners = new List<PoolListener<T>>();

	private int poolSize;									//Initial size of the pool.
	private T prefab;
	private Transform parent;								//Transform of the components that use a pool

	public ExtendablePool( int initialSize, T prefab, Transform parent ) {
		this.poolSize = initialSize;
		this.prefab = prefab;
		this.parent = parent;
	}

	// ADD LISTENER
	public void AddListener(PoolListener<T> l){
		listeners.Add(l);
	}

	// INITIALIZE
	public void Initialize() {

		pool.Clear();

		for( int i=0;i<poolSize;i++ ) {
			T t = GameObject.Instantiate(prefab);
			t.name = prefab.name + "-" + pool.Count;
			t.gameObject.SetActive(false);
			t.transform.SetParent( parent );

			pool.Add(t);
		}

	}

	// RETREIVE
	public T Retrieve() {
		T item = null;
		int tries = 0;
		while( item == null && tries++ < 3 ) {
			if( pool.Count > 0 ) {
				item = pool[pool.Count-1];
				pool.RemoveAt( pool.Count - 1 );
			} else {
				//--------------------- EXTEND SIZE:
				Debug.LogWarning( "POOL EXTENSION: " + prefab.name );
				item = GameObject.Instantiate(prefab);
				item.transform.SetParent( parent );
				item.name = prefab.name + "-" + poolSize;
				
				poolSize++;
			}
		}
		if( item ) {
			item.gameObject.SetActive(true);

			item.OnRetrieve(this); //notify the objects that it's been taken
			
			for(int i=0;i<listeners.Count;i++){
				listeners[i].OnObjectRetrieved(item);
			}
		}

		return item;
	}

	// RETURN
	public void Return( T obj ) {

		obj.OnReturn();	//notify the pooled object that it's being sent back.
		obj.gameObject.SetActive(false);
		obj.transform.SetParent( parent );

		pool.Add(obj);		//return the object to the pool.

		for(int i=0;i<listeners.Count;i++){
			listeners[i].OnObjectReturned(obj);
		}
	}

	// POOL SIZE
	public int PoolSize {
		get {
			return poolSize;
		}
	}

	public int AvailableElements {
		get {
			return pool.Count;
		}
	}

}
