/*
 * Placement marker that holds an itemId and a prob value, and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ItemReference : MonoBehaviour
{
    public string itemId;
	public float prob = 1f;
}
