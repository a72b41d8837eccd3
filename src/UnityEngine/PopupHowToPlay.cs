/*
 * Pages through help pages with matching dot toggles and previous and next buttons. The last
 * TorvaDorPagesCount pages and dots are hidden unless TorvaDor is available. UpdatePageView
 * recomputes that limit, lastPage, on every run, and each navigation path sets CurrentPageIndex
 * before calling it. Closing returns to the main menu from settings, or reopens the in-game menu.
 */
using UnityEngine.UI;

namespace UnityEngine
{
	public class PopupHowToPlay : MonoBehaviour
	{
		public GameObject[] 			Pages;
		public Toggle[]					Dots;
		public Button					NextButton;
		public Button					PrevButton;
		public GUI3DPopFrontTransition 	transition;
		
		int								CurrentPageIndex = 0;
		int								lastPage;
		public int             			TorvaDorPagesCount = 2;

		void OnEnable()
		{
			CurrentPageIndex = 0;
			UpdatePageView();
		}

		void UpdatePageView()
		{
			if(PlayerAccount.Instance.IsTorvaDorAvailable == true){
				lastPage = Pages.Length;
			}else{
				// With six pages and TorvaDorPagesCount 2, lastPage is 4 when TorvaDor is
				// unavailable, so only indices 0 to 3 can show.
				lastPage = Pages.Length - TorvaDorPagesCount;
			}

			if (CurrentPageIndex >= lastPage)
			{
				CurrentPageIndex = 0;
			}
			
			if (Pages != null)
			{
				for (int i = 0; i < Pages.Length; ++i)
				{
					GameObject item = Pages[i];
					
					if (item)
					{
						bool active = (i == CurrentPageIndex);
						item.SetActive(active);
					}
				}
			}

			if (Dots != null)
			{
				for (int i = 0; i < Dots.Length; ++i)
				{
					Toggle item = Dots[i];
					
					if (item)
					{
						// The dot cut-off uses Dots.Length, not lastPage, so dots from Dots.Length
						// minus TorvaDorPagesCount onward are hidden when TorvaDor is unavailable.
						if(PlayerAccount.Instance.IsTorvaDorAvailable == true || i < (Dots.Length - TorvaDorPagesCount)){
							item.gameObject.SetActive(true);
							bool active = (i == CurrentPageIndex);
							if (item.isOn != active)
							{
								item.isOn = active;
							}
						}else{
							item.gameObject.SetActive(false);
						}
						
					}
				}
			}
			
			PrevButton.interactable = !(CurrentPageIndex == 0);

			NextButton.interactable = !(CurrentPageIndex == (lastPage - 1));
		}

		#region UI Actions
		public void UINextPage()
		{
			CurrentPageIndex++;
			
			// Moving past the last page closes the popup and keeps the index on the last page.
			if (CurrentPageIndex >= lastPage)
			{
				CurrentPageIndex = lastPage - 1;
				UIOnClose();
			}
			
			UpdatePageView();
		}

		public void UIPrevPage()
		{
			CurrentPageIndex--;
			
			if (CurrentPageIndex < 0)
			{
				CurrentPageIndex = 0;
			}
			
			UpdatePageView();
		}

		void Update()
		{
			if (gameObject.activeSelf)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					UIOnClose();
				}
			}
		}

		public void Show()
		{
			if( !gameObject.activeSelf){
				gameObject.SetActive(true);	
			}
		}

		public void UIClickDot1()
		{
			DotChangeValue(0);
		}

		public void UIClickDot2()
		{
			DotChangeValue(1);
		}

		public void UIClickDot3()
		{
			DotChangeValue(2);
		}

		public void UIClickDot4()
		{
			DotChangeValue(3);
		}

		public void ShowPage(int page)
		{
			if( !gameObject.activeSelf){
				gameObject.SetActive(true);

				// SetActive above runs OnEnable first, which resets the index and refreshes
				// lastPage, so this clamp uses the current limit.
				if (page >= lastPage)
				{
					page = lastPage - 1;
				}
				else if (page < 0)
				{
					page = 0;
				}

				CurrentPageIndex = page;
				UpdatePageView();
			}
		}

		void DotChangeValue(int index)
		{
			// Toggles report both on and off; if the current dot is switched off it is forced back
			// on, so clicking it never leaves no dot lit.
			if(Dots.Length > index){
				if(Dots[index].isOn == true){
					CurrentPageIndex = index;
					UpdatePageView();
				}else if(CurrentPageIndex == index){
					Dots[index].isOn = true;
				}
			}
		}

		public void UIOnClose()
		{	
			Close();
				
			if (GameManager.Instance.CurrentGameState == GameState.SETTINGS)
			{
				GameManager.Instance.GoToMainMenu();
			}
			else if(GameManager.Instance.CurrentGameState == GameState.IGM)
			{
				GameManager.Instance.IGMenuUI.SetActive(true);
				transition.BackgroundSetActive(false);
			}
		}

		#endregion


		void Close()
		{
			transition.StartOutroTransition();
		}
	}
}
