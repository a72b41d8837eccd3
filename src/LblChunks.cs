/*
 * Lets any code set this Text through the static SetValue. Calls made before Start has run, or
 * when there is no Text component, are ignored; if several exist, the last one to start receives
 * the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LblChunks : MonoBehaviour 
{
	static LblChunks instance;
	
	private Text label;
    
	// Use this for initialization
	void Start () 
	{
		instance = this;
		label = this.GetComponent<Text>();
	}
	
	public static void SetValue(string txt)
	{
		if(instance != null)
		{
			if(instance.label != null)
				instance.label.text = txt;
		}
	}
}
