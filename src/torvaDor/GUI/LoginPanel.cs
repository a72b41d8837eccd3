/*
 * Slides a login pane down from above while fading in a dark overlay, and reverses both to hide
 * it. Display drives two TweenManager tweens. The pane's vertical tween ends the transition
 * through OnTransitionComplete, and the overlay's alpha tween deactivates the GameObject once
 * alpha reaches zero. The inTransition flag is set when the tweens start and cleared when the pane
 * tween ends, so Display and the button handlers ignore input during the animation. OnLoginPressed
 * starts the hide transition and then hands login to the manager.
 */
using torvaDor.Utilities;

using UnityEngine;
using UnityEngine.UI;

using torvaDor.Interfaces;

namespace torvaDor.GUI
{
    public class LoginPanel : MonoBehaviour
    {
        #region Inspector Variables

        public Canvas canvas;
        public TweenManager overlay;
        public TweenManager transitionPane;
        

        #endregion

        #region Private Variables

        private bool inTransition;

        #endregion

        #region Public Methods

        public bool isDisplayed { get; private set; }

        private Rect canvasRect { get { return canvas.pixelRect; } }

        protected void Start()
        {
            // Start moves the pane one pane-height above its rest position. For example, a 1000 px
            // canvas with anchorMax.y 0.6 gives offsets of 600, which matches the show tween's
            // start value of -600 after TweenVertical negates it.
            float height = canvasRect.height * transitionPane.rectTransform.anchorMax.y;

            transitionPane.rectTransform.offsetMin = new Vector2(0, height);
            transitionPane.rectTransform.offsetMax = new Vector2(0, height);

            // The overlay starts fully transparent, so the first fade-in begins from alpha 0.
            overlay.graphic.color = new Color(overlay.graphic.color.r,
                overlay.graphic.color.g, overlay.graphic.color.b, 0);
        }

        public void Display(bool shouldDisplay)
        {
            // ignore requests while in transition
            if (!inTransition)
            {
                isDisplayed = shouldDisplay;

                // The panel is activated before the tweens start, so it is visible while it slides
                // in; hiding deactivates it only later, in OnAlphaComplete.
                if (shouldDisplay)
                {
                    gameObject.SetActive(true);
                }

                float height = canvasRect.height *
                        transitionPane.rectTransform.anchorMax.y;

                transitionPane.InitiateTween(
                        shouldDisplay ? -height : 0,
                        shouldDisplay ? 0 : -height,
                        0.5f,
                        TweenManager.TweenType.Vertical,
                        OnTransitionComplete,
                        iTweenTorvaDor.EaseType.easeInOutQuad);

                // The fade starts from the overlay's current alpha and targets 0.75 when showing
                // or 0 when hiding.
                overlay.InitiateTween(overlay.graphic.color.a,
                                      shouldDisplay ? 0.75f : 0,
                                      0.5f,
                                      TweenManager.TweenType.Alpha,
                                      OnAlphaComplete,
                                      iTweenTorvaDor.EaseType.easeInOutQuad);

                inTransition = true;
            }
        }

        public void OnLoginPressed()
        {
            if (!inTransition)
            {
                Display(false);
                PersistentSingleton<TorvaDorManager>.Instance.Login();
            }
        }

        public void OnAboutTorvaDorPressed()
        {
            if (!inTransition)
            {
                Application.OpenURL("https://torvador.example");
            }
        }

        #endregion

        #region Handlers

        private void OnAlphaComplete()
        {
            if (overlay.graphic.color.a == 0)
            {
                gameObject.SetActive(false);
            }
        }

        private void OnTransitionComplete()
        {
            inTransition = false;
        }

        #endregion
    }
}
