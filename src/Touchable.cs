/*
 * A UI Graphic that draws nothing but accepts every raycast, so its area receives pointer events.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Touchable : Graphic {

	public override bool Raycast(Vector2 sp, Camera eventCamera)
	{
		return true;
    }
	
	protected override void OnFillVBO(List<UIVertex> vbo) {
	}
}
