/*
 * A UI Graphic that adds no vertices, so it renders nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EmptyGraphic : Graphic {

	protected override void OnFillVBO(List<UIVertex> vbo) {
	}
}
