/*
 * A single shared floating text pops up at a given point, then over one second rises by
 * offsetYInPixels, grows to double size and fades out before hiding itself. SetValue starts a run
 * and Update advances it, with accumTime as the shared clock. Initialize gives the text a private
 * material copy so the fade changes only this text.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingValue : MonoBehaviorSingleton<FloatingValue> {
    private Text text;
    private Material textMat;
    public float offsetYInPixels;
    private Color originalColor;
    private RectTransform rt;
    private float accumTime = 0;
    private bool animColor = false;
    private Vector3 initialPos;

     protected override void Initialize()
     {
         base.Initialize();
         // 30% of the screen height, so on a 1080-pixel-high screen the text rises 324 pixels.
         offsetYInPixels = Screen.height * 0.3f;
         gameObject.SetActive(false);
         rt = (RectTransform)transform;
         if (text == null)
         {
             text = GetComponent<Text>();
         }
         if (textMat == null)
         {
             // The fade writes to this copy, so other texts using the original material keep their
             // colour.
             textMat = new Material(text.material);
             text.material = textMat;
             originalColor = new Color(textMat.color.r,
                                       textMat.color.g,
                                       textMat.color.b,
                                       1);
         }
     }

     void Update()
     {

         if (animColor)
         {
             accumTime += Time.deltaTime;
             // accumTime is both the elapsed seconds and the lerp factor, so the rise, fade and
             // growth all finish after one second.
             rt.position = Vector3.Lerp(initialPos,
                                        new Vector3(initialPos.x,
                                                    initialPos.y + offsetYInPixels,
                                                    initialPos.z),
                                        accumTime);
             // Alpha falls by one per second from the given colour's alpha; with an alpha of 1 it
             // reaches 0 as the animation ends.
             textMat.color = new Color(originalColor.r,
                                       originalColor.g,
                                       originalColor.b,
                                       originalColor.a - accumTime);
             transform.localScale = new Vector3(1 + accumTime,
                                                1 + accumTime,
                                                1 + accumTime);
             // Lerp clamps its factor at 1, so a last frame that overshoots still ends exactly at
             // the top before the object hides.
             if (accumTime >= 1)
             {
                 animColor = false;
                 gameObject.SetActive(false);
             }
         }
     }

     public void SetValue(Vector3 scrPos, string val, Color col)
     {
         if (text == null)
         {
             text = GetComponent<Text>();
         }
         if (text != null)
         {
             text.text = val;
         }
         // Activated before positioning so Update runs the animation from the next frame; rt and
         // textMat must already be set by Initialize.
         gameObject.SetActive(true);
         accumTime = 0;
         animColor = true;
         // scrPos is treated as a world point and projected through Camera.main.
         Vector3 auxPos = RectTransformUtility.WorldToScreenPoint(Camera.main, scrPos);
         // Makes the point relative to the screen centre: on a 1600x1200 screen, pixel (800, 600)
         // becomes (0, 0).
         auxPos = new Vector3(auxPos.x - Screen.width / 2f,
                              auxPos.y - Screen.height / 2f,
                              rt.position.z);
         rt.position = auxPos;
         initialPos = auxPos;
         transform.localScale = Vector3.one;
         originalColor = col;
         textMat.color = originalColor;
         text.color = col;
     }
}
