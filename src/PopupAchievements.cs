/*
 * Achievement list in which each row in Achievements is coloured as unlocked or locked, using
 * AchievementsManager, whenever the object is enabled. Show activates the object, which runs
 * OnEnable and caches the transition before the intro starts. Close hooks a one-shot handler that
 * deactivates the object when the outro ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupAchievements : MonoBehaviour
{	
	[Serializable]
	public class AchieventUI
	{
		public string AndroidId;
		public string IPhoneId;
		public Image 	Icon;
		public GameObject 	Tilde;	
		public Text 	Title;
		public Text 	Description;
	}
	
	public AchieventUI[] Achievements;
	
	public Color IconEnabled;
	public Color TitleEnabled;
	public Color SubtitleEnabled;

	public Color IconDisabled;
	public Color TitleDisabled;
	public Color SubtitleDisabled;
	
	private GUI3DTransition transition;

	void OnEnable()
	{
		if(transition == null)
			transition = this.GetComponent<GUI3DTransition>();
		
		RefreshItems();
	}

	private void EnableIcons(bool enable)
	{
		// Turns rows on or off, but the Tilde object is only ever forced off here, never on.
		foreach(AchieventUI a in Achievements)
		{
			a.Icon.gameObject.SetActive(enable);
			a.Title.gameObject.SetActive(enable);
			a.Description.gameObject.SetActive(enable);
			
			if(enable == false)
			{
				a.Tilde.SetActive(false);
			}
		}
	}

	private void RefreshItems()
	{
		foreach(AchieventUI a in Achievements)
		{
			string id =string.Empty;
					
			// The id comes from AndroidId on every platform, and an empty id counts as locked.
			id = a.AndroidId;
		
			if(!string.IsNullOrEmpty(id) && IsAchievementEnabled(id))
			{
				a.Icon.color = IconEnabled;
				a.Title.color = TitleEnabled;
				a.Description.color = SubtitleEnabled;
				a.Tilde.SetActive(true);
			}
			else
			{
				a.Icon.color = IconDisabled;
				a.Title.color = TitleDisabled;
				a.Description.color = SubtitleDisabled;
				a.Tilde.SetActive(false);
			}

		}
	}
	
	public void Show()
	{
		this.gameObject.SetActive(true);
		transition.StartIntroTransition();
	}
	
	public void Close()
	{
		// The handler removes itself in OnEndTransition, so each Close deactivates the object
		// once.
		transition.TransitionEndEvent += OnEndTransition; 
		transition.StartOutroTransition();
	}
	
	private void OnEndTransition(GUI3DOnTransitionEndEvent evt)
	{
		transition.TransitionEndEvent -= OnEndTransition; 
		this.gameObject.SetActive(false);
	}
	
	private bool IsAchievementEnabled(string id)
	{
		return AchievementsManager.Instance.IsUnlocked(id);
	}

	void Update()
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Close();
		}
	}
}
