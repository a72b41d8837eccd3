/*
 * Shows a seconds value on a Text through the static SetValue, which becomes available once Start
 * has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class LblTimeLeft : MonoBehaviour 
{
	static LblTimeLeft instance;
	private Text label;
    
	// Use this for initialization
	void Start () 
	{
		instance = this;
		label = this.GetComponent<Text>();
	}
	
	public static void SetValue(float tl)
	{
		// {0:0} rounds to whole seconds, so 12.6 shows as "13 secs.", and an instance must exist
		// when this is called.
		instance.label.text = string.Format("{0:0} secs.", tl);
	}	
}
