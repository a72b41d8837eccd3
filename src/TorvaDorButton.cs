/*
 * Shows a button only when the account has the feature, and on click opens a full-screen web view
 * while the processing indicator is up. The view is shown after a successful load. It is torn down
 * when loading fails, when a received message does not start with the portal address, or when the
 * button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TorvaDorButton : MonoBehaviour {

    Button button;
    UniWebView uniWebView;
    GameObject uniWebViewGO;

	void OnEnable () {
		if ( button  == null  )
		{
			button = GetComponent<Button>();	
		}
		

        if (PlayerAccount.Instance.IsTorvaDorAvailable)
            gameObject.SetActive(true);
        else
        {
            gameObject.SetActive(false);
            return;
        }

        // The listener is added on each enable and removed in OnDisable, so the pair stays
        // balanced.
        button.onClick.AddListener( OnClick );
	}

	void OnDisable()
	{
        if ( button == null  )
		{
			button =  GetComponent<Button>();
		}
        button.onClick.RemoveListener(OnClick);

        if (uniWebView)
        {
            HideWebView();
        }
	}


    /// <summary>
    /// Any earlier view is torn down first, so at most one exists.
    /// </summary>
    void OnClick()
    {
        if (uniWebView)
        {
            HideWebView();
        }

        GameManager.Instance.ShowProcessing();

        uniWebViewGO = new GameObject("UniWebViewTorvaDor");
        uniWebView = uniWebViewGO.AddComponent<UniWebView>();
        uniWebView.OnReceivedMessage += UniWebView_OnReceivedMessage;
        // Loading and showing are manual so the processing indicator stays up until the
        // load-complete handler decides what to do.
        uniWebView.loadOnStart = false;
        uniWebView.autoShowWhenLoadComplete = false;
        uniWebView.url = "http://www.betportal.example";
        uniWebView.OnLoadComplete += UniWebView_OnLoadComplete;
        uniWebView.insets = new UniWebViewEdgeInsets(0, 0, 0, 0);
        uniWebView.Load();
    }

    void UniWebView_OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        // Unsubscribing here makes the handler run once per view.
        uniWebView.OnLoadComplete -= UniWebView_OnLoadComplete;
        GameManager.Instance.CloseProcessing();
        if (!success)
        {
            HideWebView();
            return;
        }
        uniWebView.Show();
        uniWebView.ShowToolBar(true);
    }

    void UniWebView_OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        // Messages that start with the portal address are ignored; any other message closes the
        // indicator and the view.
        if (!message.rawMessage.StartsWith("http://www.betportal.example"))
        {
            GameManager.Instance.CloseProcessing();
            HideWebView();
        }
    }

    void HideWebView()
    {
        if (uniWebView)
        {
            uniWebView.OnReceivedMessage -= UniWebView_OnReceivedMessage;
            uniWebView.OnLoadComplete -= UniWebView_OnLoadComplete;
            uniWebView.Stop();
            uniWebView.Hide();
            Destroy(uniWebView);
            Destroy(uniWebViewGO);
        }
        
        // Both fields are cleared even when no view existed, so later checks see none.
        uniWebViewGO = null;
        uniWebView = null;
    }
}
