/*
 * Screen shown in the TORVADOR_LOGGEDIN state: it swaps the music on opening, starts a paid game,
 * toggles a tooltip panel and opens a web page in an embedded UniWebView. The web view is built on
 * first use and stays hidden while loading. It is shown with its toolbar when a load completes,
 * and a message carrying a result argument stops and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTorvaDorLoggedIn : MonoBehaviour
{
	public GUI3DPopFrontTransition transition;
	
	public CircleOfBet2 circleOfBet;
	public GameObject PanelToolTip;
	
	/// <summary>
	/// These four fields are never assigned here, so all the insets stay 0.
	/// </summary>
	private int UNIWEBVIEW_INSET_TOP;
    private int UNIWEBVIEW_INSET_BOTTOM;
    private int UNIWEBVIEW_INSET_LEFT;
    private int UNIWEBVIEW_INSET_RIGHT;
    
    private UniWebView uniWebView;
    
    void OnEnable()
    {
        SoundManager.FadeOutAll(0.5f, onInGameIntroFinish);
    }

    private void onInGameIntroFinish()
    {
        SoundManager.PlayMusic((int)SndIdJack.SND_MUSIC_DEBRIEF);
    }

	void Update()
	{
        if (GameManager.Instance.CurrentGameState == GameState.TORVADOR_LOGGEDIN)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Escape first closes the tooltip if it is open and only otherwise leaves to the
                // main menu. It does nothing while the not-enough-money or how-to-play popup is
                // showing.
                if (GameManager.Instance.IsActivePopUpNotEnoughMoney() == false && GameManager.Instance.IsActivePopupHowToPlay() == false)
                {
                    if (PanelToolTip.activeSelf)
                    {
                        UIClosePanelToolTip();
                    }
                    else
                    {
                        UIGoToMainMenu();
                    }
                }
            }
        }
	}

	public void UIGoToMainMenu()
	{
		Close();
		GameManager.Instance.GoToMainMenu();
	}

	public void UIPlay()
	{
		SoundManager.FadeOutAll(0.5f,null);

		// The screen closes only when TryToPlayForMoney returns true.
		if (GameManager.Instance.TryToPlayForMoney(false))
		{
			Close ();
		}
	}
	
	public void UIOpenPanelToolTip()
	{
		if(!PanelToolTip.activeSelf)
		{
			PanelToolTip.SetActive(true);
		}
	}

	public void UIClosePanelToolTip()
	{
		if(PanelToolTip.activeSelf)
		{
			PanelToolTip.SetActive(false);
		}
	}
    public void UIOpenLink()
    {
        // The web view is created lazily and then reused, so its handlers are attached only once.
        if (uniWebView == null)
        {

            CreateUniWebView();
        }

        uniWebView.url = "https://www.partner-wagers.example";
        uniWebView.Load();

        UIClosePanelToolTip();
    }

	public void Close()
	{
		transition.StartOutroTransition();
	}

    private void CreateUniWebView()
    {
        GameObject go = new GameObject("UniWebViewGeneric");
        uniWebView = go.AddComponent<UniWebView>();
        uniWebView.OnReceivedMessage += UniWebView_OnReceivedMessage;

        // Nothing loads or shows on its own: Load starts the page and OnLoadComplete shows it.
        uniWebView.loadOnStart = false;
        uniWebView.autoShowWhenLoadComplete = false;
        uniWebView.toolBarShow = false;
        uniWebView.AddUrlScheme("http");
        uniWebView.OnLoadBegin += UniWebView_OnLoadBegin;

        uniWebView.insets = new UniWebViewEdgeInsets(UNIWEBVIEW_INSET_TOP,
                                                     UNIWEBVIEW_INSET_LEFT,
                                                     UNIWEBVIEW_INSET_BOTTOM,
                                                     UNIWEBVIEW_INSET_RIGHT);
       
    }

    #region Listeners of UniWebView Events
    void UniWebView_OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        
        // Any message whose args contain "result" closes the page.
        if (message.args != null &&
            message.args.ContainsKey("result"))
        {
            HideWebView();
        }
    }
    void UniWebView_OnLoadBegin(UniWebView webView, string loadingUrl)
    {
        // The handler is hooked for each load and removed on completion, so each completed load
        // shows the view once.
        uniWebView.OnLoadComplete += UniWebView_OnLoadComplete;
    }

    void UniWebView_OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        uniWebView.OnLoadComplete -= UniWebView_OnLoadComplete;

        uniWebView.Show();
        uniWebView.ShowToolBar(true);
    }
  
    #endregion

    private void HideWebView()
    {
        uniWebView.Stop();
        uniWebView.Hide();
    }
}
