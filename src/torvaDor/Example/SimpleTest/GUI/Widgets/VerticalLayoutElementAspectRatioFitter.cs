/*
 * Keeps a layout element's minimum height tied to its current width, recomputed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace torvaDor.Example.SimpleTest.GUI.Widgets
{
	[RequireComponent(typeof(LayoutElement))]
	public class VerticalLayoutElementAspectRatioFitter : MonoBehaviour 
	{
		private RectTransform cachedRectTransform;
		private LayoutElement cachedLayoutElement;

		public float aspectRatio = 1f;

		private void Start() 
		{
			cachedRectTransform = this.GetComponent<RectTransform>();
			cachedLayoutElement = this.GetComponent<LayoutElement>();
		}
		
		public void Update ()
		{
			// Height is width divided by aspectRatio, so a rect 300 units wide with aspectRatio
			// 1.5 gets a minHeight of 200. Start must have cached both components before this
			// runs.
			cachedLayoutElement.minHeight = cachedRectTransform.rect.width / aspectRatio;
		}
	}
}
