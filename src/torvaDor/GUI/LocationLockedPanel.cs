/*
 * Loads a panel's background sprite once, from a resource path in the manager's GUI configuration,
 * and opens an external web page when asked.
 */
using UnityEngine;
using UnityEngine.UI;

using torvaDor.Utilities;

namespace torvaDor.GUI
{
    public class LocationLockedPanel : MonoBehaviour
    {
        public Canvas canvas;
        public Image backgroundImage;
        private bool firstLoad = true;


        #region Public Methods

        public void ShowPanel()
        {
            // Loads only on the first call; later calls change nothing.
            if (firstLoad)
            {
                firstLoad = false;
                backgroundImage.sprite = Resources.Load<Sprite>(
                    PersistentSingleton<TorvaDorManager>.Instance.guiConfiguration.locationLockedPanel.
                                                        backgroundImageResource);
            }
        }

        public void LaunchTorvaDorWebsite()
        {
            Application.OpenURL("https://www.torvador.example");
        }
		
        #endregion
    }
}
