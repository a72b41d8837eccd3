/*
 * Base for a pooled row view: Awake caches its RectTransform and size, and Initialize stores a
 * data item then runs the subclass hook that fills the view.
 */
using UnityEngine;

public class ScrollListItem<T> : MonoBehaviour{

	private RectTransform rectTransform;
	private Vector2 itemSize;

	public RectTransform RectTransform{
		get{
			return rectTransform;
		}
	}

	public Vector2 ItemSize{
		get{
			return itemSize;
		}
	}

	protected T data;

	public virtual void Awake(){
		rectTransform = GetComponent<RectTransform>();
		Bounds t = RectTransformUtility.CalculateRelativeRectTransformBounds(rectTransform);
		// Extents are half-sizes, so doubling gives the full size, e.g. extents (50, 20) give
		// (100, 40).
		itemSize = new Vector2(t.extents.x * 2, t.extents.y * 2 );
	}

	public void Initialize( T t ) {
		data = t;
		OnInitialize();

		// Forces unit scale on every initialisation, whatever scale the view carried before.
		this.gameObject.transform.localScale = Vector3.one;
	}

	protected virtual void OnInitialize() {
	}
}
