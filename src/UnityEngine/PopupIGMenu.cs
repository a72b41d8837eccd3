/*
 * Runs the in-game pause menu. Enabling it fades out all sound over half a second and then starts
 * the pause music; unpausing fades out again before fading the in-game music back in over one
 * second. The menu closes itself once the game state is no longer IGM.
 */
namespace UnityEngine
{
	using UnityEngine.UI;
	
	public class PopupIGMenu : MonoBehaviour
	{
		public GUI3DPopFrontTransition transition;
		bool enableAfterHowToPlay;
		void OnEnable()
		{
			SoundManager.FadeOutAll(0.5f, onInGameMusicFinish);			
		}

		void Update()
		{
			if (GameManager.Instance.CurrentGameState == GameState.IGM)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
					// Escape resumes play only when no shop, confirmation or how-to-play popup is
					// open, leaving the key to those popups.
					if(!GameManager.Instance.IsActiveShop() && !GameManager.Instance.IsActivePopupConfirmation() && !GameManager.Instance.IsActivePopupHowToPlay())
					{
						UIUnPauseGame();
					}
				}
			}
			else
			{
				Close();
			}
		}
		
		void onInGameMusicFinish()
		{
			SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_PAUSE);
		}
		
		#region UI Actions
		public void UIGoToMainMenu()
		{
			GameManager.Instance.ShowConfirmationPopupGoToMainMenu();
		}

		public void UIGoToHowToPlay()
		{
			Close();
			transition.BackgroundSetActive(false);
			GameManager.Instance.UIOnGoToHowToPlay();
		}

		public void UIUnPauseGame()
		{			
			GameManager.Instance.UnPauseGameBegin();
			SoundManager.FadeOutAll(0.5f, onPauseMusicFinish);
			Close();
		}
		
		#endregion
		
		public void Close()
		{
			transition.StartOutroTransition();
		}

		void onPauseMusicFinish()
		{
			Debug.Log("Play Music InGame");
			SoundManager.FadeInMusic((int)SndIdJack.SND_MUSIC_IN_GAME, 1f);
		}
	}
}
