/*
 * Lets the player change music and sound, read help, change difficulty, open About or the code
 * console, log out, and clear progress. OnEnable copies the current PlayerAccount values into the
 * toggles and buttons. Close calls PlayerAccount.Save before the outro, so every exit through
 * Close saves the changes. Escape returns to the main menu only in the SETTINGS state.
 */
using UnityEngine.UI;
namespace UnityEngine
{
	public class PopupSettings : MonoBehaviour
	{
		public Toggle Music;
		public GameObject MusicFXOn;
		public GameObject MusicFXOff;
		public Toggle SoundFX;
		public GameObject SoundFXOn;
		public GameObject SoundFXOff;
		public GameObject TorvaDor;
		
		public Button ButtonSpotLogout;
		public Button ChangeDifficulty;

		public string[] difficultiesTexts;

		public		GUI3DPopFrontTransition	transition;

		void OnEnable()
		{
			// A toggle is on for any volume above zero, while the handlers below write only 1 or
			// 0.
			Music.isOn = PlayerAccount.Instance.MusicVolume > 0f;
			SoundFX.isOn = PlayerAccount.Instance.SoundFXVolume > 0f;
			UpdateFXButtons();

			if (ButtonSpotLogout)
			{
				ButtonSpotLogout.interactable = TorvaDorManager.Instance.IsLoggedIn;
			}
			if(TorvaDor){
				TorvaDor.gameObject.SetActive(PlayerAccount.Instance.IsTorvaDorAvailable);
			}

			if (ChangeDifficulty)
			{
				Text txt = ChangeDifficulty.GetComponentInChildren<Text>();
				// The difficulty label changes only when the level is a valid index into
				// difficultiesTexts; otherwise the previous text stays.
				if(PlayerAccount.Instance.CurrentDifficultyLevel >= 0 && PlayerAccount.Instance.CurrentDifficultyLevel < difficultiesTexts.Length){
					txt.text = difficultiesTexts[PlayerAccount.Instance.CurrentDifficultyLevel];
				}
			}
		}
		
		void Update()
		{
			if (GameManager.Instance.CurrentGameState == GameState.SETTINGS)
			{
				if (Input.GetKeyUp(KeyCode.Escape))
				{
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
		
		public void UIMusicChange()
		{			
			if (Music.isOn)
			{
				PlayerAccount.Instance.MusicVolume = 1f;
			}
			else
			{
				PlayerAccount.Instance.MusicVolume = 0f;
			}
			
			GameManager.Instance.SetMusicSoundInHalf();
			
			UpdateFXButtons();
		}
		
		public void UISoundFXChange()
		{
			if (SoundFX.isOn)
			{
				PlayerAccount.Instance.SoundFXVolume = 1f;
			}
			else
			{
				PlayerAccount.Instance.SoundFXVolume = 0;
			}
			
			GameManager.Instance.SetSoundFXWithPlayerAccountValue();
			
			UpdateFXButtons();
		}

		public void UIHowToPlay()
		{
			Close();
			transition.BackgroundSetActive(false);
			GameManager.Instance.UIOnGoToHowToPlay();
		}

		public void UIResetGame()
		{
			// This does not close the popup, so the Save in Close runs only once the player
			// leaves.
			PlayerAccount.Instance.Clean();
			PlayerAccount.Instance.SoftCurrency = 0;
			PlayerAccount.Instance.ResurrectCount = 0;
		}
		
		public void UIChangeDifficulty(){
			Close();
			GameManager.Instance.UIOnShowPopupChangeDifficulty();
			// If GameManager still reports SETTINGS after opening the difficulty popup, the player
			// is also sent to the main menu.
			if (GameManager.Instance.CurrentGameState == GameState.SETTINGS)
			{
				UIGoToMainMenu();
			}
		}

		public void UIGoToAbout(){
			Close();
			GameManager.Instance.UIOnShowPopupAbout();
			if (GameManager.Instance.CurrentGameState == GameState.SETTINGS)
			{
				UIGoToMainMenu();
			}
		}
		
		public void UIGoToCheatConsole()
		{
			// The code console needs a connection; without one the settings stay open and the
			// no-connection popup shows.
			if( GameManager.Instance.IsInternetConnectionAvailable() )
			{
				Close();
				GameManager.Instance.UIOnShowPopupCheatConsole();
			}
			else
			{
				GameManager.Instance.ShowPopupNoInternetConnection();
			}
		}
		
		public void UIBSpotLogout()
		{
			torvaDor.TorvaDorManager.Instance.Logout();
			if (ButtonSpotLogout)
			{
				ButtonSpotLogout.interactable = false;
			}
		}
		
		#endregion
		
		/// <summary>
		/// Keeps one indicator of each on/off pair visible, matching its toggle.
		/// </summary>
		void UpdateFXButtons()
		{
			MusicFXOn.SetActive(Music.isOn);
			MusicFXOff.SetActive(!Music.isOn);

			SoundFXOn.SetActive(SoundFX.isOn);
			SoundFXOff.SetActive(!SoundFX.isOn);
		}
		
		void Close()
		{
			PlayerAccount.Instance.Save();
			transition.StartOutroTransition();
		}
	}
}
