/*
 * Asks a yes/no question. Show stores the two callbacks, sets the text and activates the popup.
 * Each answer closes the popup before invoking its callback, if one was given, and Escape counts
 * as No.
 */
namespace UnityEngine.UI
{
	using System;

	using Object= UnityEngine.Object;

	public class PopupConfirmation : MonoBehaviour
	{
		public GUI3DPopFrontTransition	transition;
		public delegate void CallBack();

		CallBack				OnClickNo;
		CallBack				OnClickYes;
		public Text				Description;
		public Text				Description2;


		void OnEnable()
		{
		}
		void Update()
		{
			if ( gameObject.activeSelf )
			{
				if( Input.GetKeyUp( KeyCode.Escape ))
				{
					UIOnClickNo();
				}
			}
		}


		public void Show(string txt, CallBack OnClickYes, CallBack OnClickNo = null)
		{
			this.OnClickYes = OnClickYes;
			this.OnClickNo = OnClickNo;

			if( Description )
			{
				Description.text = txt;
			}

			if( Description2 )
			{
				// Clearing this stops text from an earlier two-line call from lingering.
				Description2.text = string.Empty;
			}

			gameObject.SetActive( true );	
		}

		public void Show(string txt, string txt2, CallBack OnClickYes, CallBack OnClickNo = null)
		{
			this.OnClickYes = OnClickYes;
			this.OnClickNo = OnClickNo;

			if( Description )
			{
				// For ("Quit?", "Progress is lost") this gives "Quit?\n\n" and "\nProgress is
				// lost".
				Description.text = txt + "\n\n";
			}
			if(Description2){
				Description2.text = "\n" + txt2;
			}

			gameObject.SetActive( true );	
		}

		#region UI Actions
		public void UIOnClickNo()
		{
			Close();
			if (OnClickNo != null)
			{
				OnClickNo();
			}
		}

		public void UIOnClickYes()
		{
			Close();
			if (OnClickYes != null)
			{
				OnClickYes();
			}
		}
	
		#endregion

		private void Close()
		{
			transition.StartOutroTransition();
		}
		
	}
}
