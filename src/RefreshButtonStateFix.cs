/*
 * After each click, makes the Button on this object non-interactable for half a second of scaled
 * time, then re-enables it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshButtonStateFix : MonoBehaviour 
{
	private Button button;
	private bool refresh;
	private float timer;

	void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener( OnClick );
	}

	void OnClick()
	{
		refresh = true;
		timer = 0f;
		button.interactable = false;
	}
	
	void Update () 
	{
		if( refresh ) 
		{
			timer += Time.deltaTime;
			
			if( timer >= 0.5f )
			{
				button.interactable = true;
				refresh = false;
				timer = 0f;
			} 
		}
	}
}
