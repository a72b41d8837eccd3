/*
 * Wraps iTweenTorvaDor value tweens for one UI element. InitiateTween starts a float tween whose
 * per-frame values are sent by name to TweenVertical, TweenHorizontal or TweenAlpha, chosen by the
 * TweenType. When the tween finishes it calls OnTweenComplete, which forwards to the stored
 * handler. Awake caches the RectTransform, Graphic and Button on the same object, and each tween
 * method acts only when the component it needs exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace torvaDor.GUI
{
    public class TweenManager : MonoBehaviour
    {
        public enum TweenType
        {
            Vertical,
            Horizontal,
            Alpha
        };


        #region Public Methods

        public RectTransform rectTransform { get; private set; }
        public Graphic graphic { get; private set; }
        public Button button { get; private set; }

        private Action onCompleteHandler;

        #endregion

        #region MonoBehaviour Lifecycle Methods

        private void Awake()
        {
            // assumes this is a button, panel, or text object
            rectTransform = GetComponent<RectTransform>();
            graphic = GetComponent<Graphic>();
            button = GetComponent<Button>();

            iTweenTorvaDor.Init(gameObject);
        }

        #endregion

        #region Public Methods

        public void InitiateTween(float from, float to, float time,  TweenType type,
                      Action onCompleteHandler = null,
                      iTweenTorvaDor.EaseType easeType = iTweenTorvaDor.EaseType.easeInOutQuad, bool ignoreTimeScale = true)
        {
           
            // A null handler keeps the previously stored one, so a later tween given no handler
            // still calls the last handler that was passed.
            if (onCompleteHandler != null)
            {
                this.onCompleteHandler= onCompleteHandler;
            }

            // The onupdate name is "Tween" plus the enum name; for example, Alpha gives
            // TweenAlpha. An enum value and its handler method must keep matching names.
            iTweenTorvaDor.ValueTo(gameObject, iTweenTorvaDor.Hash("from", from,
                                                             "to", to,
                                                             "time", time,
                                                             "onupdate", "Tween" + type.ToString(),
                                                             "easeType", easeType,
                                                             "ignoretimescale", ignoreTimeScale,
                                                             "oncompletetarget", gameObject,
                                                             "oncomplete", "OnTweenComplete"));
        }

        #endregion

        #region Handlers

        private void TweenVertical(float bottom)
        {
            if (rectTransform != null)
            {
                // The tween value is negated into the vertical offset, so tweening from -h to 0
                // moves the element from h above its anchors down to rest. Both offsets move
                // together, which keeps the element's size unchanged.
                rectTransform.offsetMin = new Vector2(rectTransform.offsetMin.x, -bottom);
                rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -bottom);
            }
        }

        private void TweenHorizontal(float left)
        {
            if (rectTransform != null)
            {
                rectTransform.offsetMin = new Vector2(-left, rectTransform.offsetMin.y);
                rectTransform.offsetMax = new Vector2(-left, rectTransform.offsetMax.y);
            }
        }

        private void TweenAlpha(float alpha)
        {
            if (graphic != null)
            {
                graphic.color = new Color(graphic.color.r,
                    graphic.color.g, graphic.color.b, alpha);
            }
        }

        private void OnTweenComplete()
        {
            if (onCompleteHandler != null)
            {
                onCompleteHandler();
            }
        }

        #endregion
    }
}
