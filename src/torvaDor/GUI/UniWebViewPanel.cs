/*
 * Raises CloseButtonClickedEvent when the close button is clicked or Escape is pressed.
 * Deactivates itself when the manager's WebViewDisplayed event reports false, and its subscription
 * to that event follows enable and disable.
 */
using System;
using UnityEngine;

using torvaDor.Utilities;

namespace torvaDor.GUI
{
    public class UniWebViewPanel : MonoBehaviour
    {
        public event Action CloseButtonClickedEvent;

        private void Start()
        {
            // OnEnable runs before Start and has already subscribed, so removing first here leaves
            // one subscription instead of two.
            PersistentSingleton<TorvaDorManager>.Instance.WebViewDisplayed -= WebViewClosed;
            PersistentSingleton<TorvaDorManager>.Instance.WebViewDisplayed 
                +=WebViewClosed;
        }

        private void OnEnable()
        {
            PersistentSingleton<TorvaDorManager>.Instance.WebViewDisplayed +=WebViewClosed;
        }

        private void OnDisable()
        {
            PersistentSingleton<TorvaDorManager>.Instance.WebViewDisplayed -= WebViewClosed;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && CloseButtonClickedEvent != null)
            {
                CloseButtonClickedEvent();
            }
        }

        public void OnCloseButtonClicked()
        {
            if (CloseButtonClickedEvent != null)
            {
                CloseButtonClickedEvent();
            }
        }

        private void WebViewClosed(bool displayed)
        {
            // Only a false value acts; true leaves the panel's active state unchanged.
            if (!displayed)
            {
                gameObject.SetActive(displayed);
            }
        }
    }
}
