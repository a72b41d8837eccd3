/*
 * Shows the end-of-run results. On enable it fades the sound into the intro music and shows the
 * free and money buttons only when TorvaDor is available, or the single play button otherwise. It
 * also lights particle effects from TorvaDorTokenManager's MoneyEarned. From here the player goes
 * to the main menu, restarts, or starts a paid run when online.
 */
using UnityEngine.UI;

namespace UnityEngine
{
	public class PopupResultsPlay : MonoBehaviour 
	{
		public GUI3DPopFrontTransition transition;

		public Button ButtonPlayForFree;
		public Button ButtonPlayForMoney;
		public Button ButtonPlay;
		public GameObject[] LowEarningsParticleSystems;
		public GameObject[] HighEarningsParticleSystems;
		
		public float ForceMoneyEarned = 0f;

		void OnEnable(){
			SoundManager.FadeOutAll(0.5f, onReviveFinish);

			if(ButtonPlayForFree)
			{
				ButtonPlayForFree.gameObject.SetActive(PlayerAccount.Instance.IsTorvaDorAvailable);		
			}
			if(ButtonPlayForMoney)
			{
				ButtonPlayForMoney.gameObject.SetActive(PlayerAccount.Instance.IsTorvaDorAvailable);		
			}
			if(ButtonPlay)
			{
				ButtonPlay.gameObject.SetActive(!PlayerAccount.Instance.IsTorvaDorAvailable);		
			}

			// Both sets are switched off first, so at most one set is lit after the thresholds
			// below.
			foreach( GameObject go in LowEarningsParticleSystems )
			{
				go.SetActive(false);
			}

			foreach( GameObject go in HighEarningsParticleSystems )
			{
				go.SetActive(false);
			}

			float money = 0;
			{
				money = TorvaDorTokenManager.Instance.MoneyEarned;

				// 30 lights the high set, 12 lights the low set, and anything under 5 lights
				// neither.
				if( money >= 25 )
				{
					foreach( GameObject go in HighEarningsParticleSystems )
					{
						go.SetActive(true);
					}
				}
				else if( money >= 5 )
				{
					foreach( GameObject go in LowEarningsParticleSystems )
					{
						go.SetActive(true);
					}
				}
			}
		}

		void onReviveFinish()
		{
			SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_INTRO);
		}

		void Update()
		{
			if (GameManager.Instance.CurrentGameState == GameState.RESULTS_PLAY_FOR_FREE ||
			    GameManager.Instance.CurrentGameState == GameState.RESULTS_PLAY_FOR_MONEY)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					// While the no-connection popup is shown, Escape is left to it.
					if(!GameManager.Instance.IsActivePopupNoInternetConnection())
						UIGoToMainMenu();
				}
			}
		}
		
		#region UI Actions
		public void UIGoToMainMenu()
		{
			Close();
			GameManager.Instance.GoToMainMenu();
		}

		public void UIRestGame()
		{
			Close();
			GameManager.Instance.ResetGame();
			SoundManager.FadeOutAll(0.5f, onReviveMusicFinish);
		}

		public void UIPlayForMoney()
		{
			// The fade starts before the connection check, so the music fades in both branches.
			SoundManager.FadeOutAll(0.5f, null);
			if( GameManager.Instance.IsInternetConnectionAvailable() )
			{	
				Close();
				GameManager.Instance.PlayForMoney();
			}
			else
			{
				GameManager.Instance.ShowPopupNoInternetConnection();
			}
		}
		#endregion

		void onReviveMusicFinish()
		{
			SoundManager.FadeInMusic((int)SndIdJack.SND_MUSIC_IN_GAME, 1f);
		}

		public void Close()
		{
			transition.StartOutroTransition();
		}
	}
}
