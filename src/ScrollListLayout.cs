/*
 * Shows a list of data items as pooled row views under containerTransform. Show first recycles any
 * current views, then optionally sorts the list and creates one view per item from the pool the
 * subclass names. Disabling recycles every view, and re-enabling rebuilds them from the stored
 * list and comparer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

[RequireComponent( typeof(Mask) )]
[RequireComponent( typeof(Image) )]
[RequireComponent(typeof(ScrollRect))]
public abstract class ScrollListLayout<V> : MonoBehaviour{
	public RectTransform containerTransform;
	private Pool pool ;
	protected ScrollRect scrollRect;
	protected IComparer<V> comparer;

	protected List<V> items = new List<V>();
	protected List<ScrollListItem<V>> itemViews = new List<ScrollListItem<V>>();

	//required method
	protected abstract string GetPoolName ();

	public void Awake() {
		if (containerTransform == null) {
			Debug.LogError( "Missing container Rect transform", this );
		}

		scrollRect = gameObject.GetComponent<ScrollRect>();

		// GetPoolName runs during Awake, so a subclass must return its name without relying on its
		// own setup.
		pool = MonoBehaviorSingleton<PoolManager>.Instance.GetPool( GetPoolName() );
	}
	
	public void OnDisable() {
		foreach( ScrollListItem<V> t in itemViews ) {
			// Each view needs a PoolGameObject component to be sent back to its pool.
			t.GetComponent<PoolGameObject>().Recycle();
		}
		itemViews.Clear();
	}
	
	public void OnEnable() {
		if( items != null && items.Count > 0 ) {
			Show( items, comparer );		
		}
	}

	public void Show( List<V> items, IComparer<V> comparer = null ) {
		this.comparer = comparer;
		this.items = items;
		// Old views are recycled first, so repeated calls do not stack rows.
		OnDisable();
		if( comparer != null ) {
			// This sorts the caller's list in place, because items holds the same list reference.
			this.items.Sort( comparer );	
		}
		
		foreach( V t in this.items ) {
			ScrollListItem<V> itemView = pool.Create().GetComponent<ScrollListItem<V>>();
			// Passing false keeps the view's local layout values instead of preserving its world
			// position.
			itemView.RectTransform.SetParent( containerTransform, false );
			itemView.Initialize( t );
			itemViews.Add( itemView );
		}
	}
}
