/*
 * Opens the Tapjoy offer wall. When already connected it shows the offers at once. When offline it
 * does nothing. Otherwise it requests a connection and shows the offers only if that succeeds.
 * Every handler removes itself when it runs, so repeated calls do not stack subscriptions. Closing
 * the wall hides the processing indicator and starts a points check.
 */
using UnityEngine;

public class OfferWallManager
{
    public OfferWallManager()
    {
    }

    public static void ShowOfferWall()
    {
        if (SolnoLioTapJoy.Instance.IsConnected)
        {
            GameManager.Instance.ShowProcessing();
            ShowOffers();
        }
        else if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameManager.Instance.ShowProcessing();
            SolnoLioTapJoy.connectCallSucceeded += OnConnectSuccess;
            SolnoLioTapJoy.connectCallFailed += OnConnectFailed;
            SolnoLioTapJoy.Instance.RequestTapjoyConnect();
        }
    }

    private static void OnConnectSuccess()
    {
        // Both handlers are removed together, so whichever one runs also cancels the other.
        SolnoLioTapJoy.connectCallSucceeded -= OnConnectSuccess;
        SolnoLioTapJoy.connectCallFailed -= OnConnectFailed;

        ShowOffers();
    }

    private static void OnConnectFailed()
    {
        GameManager.Instance.CloseProcessing();
        SolnoLioTapJoy.connectCallSucceeded -= OnConnectSuccess;
        SolnoLioTapJoy.connectCallFailed -= OnConnectFailed;
    }

    public static void ShowOffers()
    {
        // Subscribes before showing, so the close event is not missed; OnViewClosed removes the
        // subscription.
        SolnoLioTapJoy.viewClosed += OnViewClosed;
        SolnoLioTapJoy.Instance.ShowOffers();

    }

    private static void OnViewClosed(TapjoyViewType viewType)
    {
        GameManager.Instance.CloseProcessing();

        SolnoLioTapJoy.viewClosed -= OnViewClosed;
        //Launch check tapjoypoints
        SpendTapPoints();
    }

    public static void SpendTapPoints()
    {
        TapjoyPointsChecker.Instance.CheckTapjoyPoints(OnCheckTapPoints);
    }

    private static void OnCheckTapPoints(int points)
    {
    }
}
