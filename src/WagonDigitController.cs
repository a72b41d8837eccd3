/*
 * Shows an integer from 0 to 999 using three mesh renderers, one per decimal digit, where
 * digits[n] is the texture for digit n. SetValue splits the number into ones, tens, and hundreds,
 * assigns the matching textures, turns off renderers that are not needed, and centers the visible
 * digits around world x 0. Values above 999 hide all three renderers.
 */
using UnityEngine;

public class WagonDigitController : MonoBehaviour {
	public MeshRenderer digit3;
	public MeshRenderer digit2;
	public MeshRenderer digit1;
	public Texture[] digits;

	private Material digit3Material;
	private Material digit2Material;
	private Material digit1Material;

	/// <summary>
	/// Each material is fetched from its renderer once and cached, so later calls reuse the same
	/// material.
	/// </summary>
	public void SetValue (int val) {

		if(digit3Material == null) {
			digit3Material = digit3.material;
		}
		
		if(digit2Material == null) {
			digit2Material = digit2.material;
		}
		
		if(digit1Material == null) {
			digit1Material = digit1.material;
		}
		
		// All renderers are enabled first, and each branch then turns off the ones it does not
		// use.
		digit1.enabled = digit2.enabled = digit3.enabled = true;
		if(val >= 0 && val < 10){
			digit1Material.mainTexture = digits [val];
			digit2.enabled = false;
			digit3.enabled = false;
			// The x values here and below are world-space positions. A single digit sits at x 0.
			digit1.gameObject.transform.position = new Vector3(0f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);
			
		} else if(val >= 10 && val < 100){
			// For 47 this gives tens 4 and ones 7, placed at x -0.4 and 0.4. Digit 2 takes its y
			// and z from digit 1.
			int digit2Value = val/10;
			int digit1Value = val - (digit2Value * 10);
			
			digit1Material.mainTexture = digits [digit1Value];
			digit2Material.mainTexture = digits [digit2Value];
			digit3.enabled = false;
			
			digit1.gameObject.transform.position = new Vector3(0.4f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);
			digit2.gameObject.transform.position = new Vector3(-0.4f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);
			
		} else if (val <= 999){
			// For 385 this gives 3, 38 - 30 = 8, and 385 - 380 = 5, placed at x -0.8, 0, and 0.8.
			int digit3Value = val/100;
			int digit2Value = val/10 - (digit3Value * 10);
			int digit1Value = val - (val/10) * 10;
			
			digit1Material.mainTexture = digits [digit1Value];
			digit2Material.mainTexture = digits [digit2Value];
			digit3Material.mainTexture = digits [digit3Value];
			
			digit1.gameObject.transform.position = new Vector3(0.8f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);
			digit2.gameObject.transform.position = new Vector3(0.0f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);
			digit3.gameObject.transform.position = new Vector3(-0.8f, digit1.gameObject.transform.position.y, digit1.gameObject.transform.position.z);

		} else {
			// Reached for values above 999, where nothing is shown.
			digit1.enabled = false;
			digit2.enabled = false;
			digit3.enabled = false;
		}
	}
}
