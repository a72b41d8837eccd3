/*
 * Turns a wheel toward the sector the player taps and reports that sector's bet. A press records
 * the touch position. On release, if that position lies inside the ring around the pivot, the tap
 * angle and the wheel's angle are each snapped to sector steps, the bet is sent, and the wheel
 * eases over one second to its new angle. The file also declares the event raised when a currency
 * runs short.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleOfBet2 : MonoBehaviour
{
    public int BetCount = 10;
    bool MouseIsDown;
    public Transform Pivot;
    Vector2 PivotPosition;
    Vector2 OldPos;
    public float MinAngularSpeed = 1f;
    public float MinAngleToFixPosition = 10f;
    float CircleDegreePorsion;
    public float AngleResistance = 0.95f;
    public float MinTouchCircleSize = 130f;
    public float MaxTouchCircleSize = 210f;

    public Canvas canvas;

    public float[] Bets;

    bool IsClockWise;
    bool InertiaEnable;
    float CurrentAngle;

    Transform localTransformation;

    float currentAngle;
    float prevAngle;
    float timer;

    Vector2 pos;

    void Start()
    {
        CircleDegreePorsion = 360f / BetCount;
        localTransformation = transform;
    }

    void Update()
    {
       

        // Only the first frame of a touch records the position; later frames are ignored until
        // release.
        if (OnPress() && !MouseIsDown)
        {
            pos = GetPos();
            MouseIsDown = true;
        }
         
        if (OnRelease() && MouseIsDown)
        {
            MouseIsDown = false;

            if (pos.sqrMagnitude >= MinTouchCircleSize * MinTouchCircleSize && pos.sqrMagnitude <= MaxTouchCircleSize * MaxTouchCircleSize)
            {
                // Atan2 measures from +x, so subtracting 90 measures from the top; example: a tap
                // straight left (−1, 0) gives 180 − 90 = 90 degrees, which is then snapped to a
                // sector multiple.
                currentAngle = ClampAngle(Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg - 90f);
                prevAngle = ClampAngle(localTransformation.rotation.eulerAngles.z);
                // Both angles are moved into the range −180 to 180 before the bet and the easing
                // use them.
                if (currentAngle >= 180f) currentAngle -= 360f;
                if (prevAngle >= 180f) prevAngle -= 360f;

                InertiaEnable = true;
                // The bet is sent at release, before the wheel has finished turning.
                UpdateBet();
                timer = 0;

            }
        }

        if (InertiaEnable)
        {
            timer += Time.deltaTime;
            float angle = GUI3DTransitionUtils.QuadEaseOut(timer, prevAngle, -currentAngle, 1f);
            // After one second the angle is pinned to exactly prevAngle − currentAngle, which
            // turns the tapped sector to where the tap angle counts as zero.
            if (timer >= 1f)
            {
                InertiaEnable = false;
                angle = prevAngle - currentAngle;
            }
            localTransformation.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    float GetCurrentBet()
    {
        // Both angles are sector multiples, so this is a whole sector count; example with
        // 36-degree sectors: 72 − 0 gives 2, so i = 8. An index of 0 gives 10, which wraps to 0,
        // and −2 gives 12, which wraps to 2.
        float index = (currentAngle - prevAngle) / CircleDegreePorsion;
        int i = BetCount - (int)index;
        if (i >= BetCount) i -= BetCount;
        return Bets[i];
    }

    /// <summary>
    /// Wraps the angle once into 0 to 360, then rounds it to the nearest sector multiple; 350 with
    /// 36-degree sectors rounds to 360, and the caller's −360 adjustment turns that into 0.
    /// </summary>
    float ClampAngle(float angle)
    {
        if (angle < 0) angle += 360f;
        if (angle >= 360f) angle -= 360f;
        angle = Mathf.Round(angle / CircleDegreePorsion) * CircleDegreePorsion;
        return angle;
    }

    Vector2 GetPos()
    {
        Vector2 currentPos = Vector2.zero;
        PivotPosition = Pivot.localPosition;

        if (Input.touchCount > 0)
        {
            ScreenPointToLocal(Input.touches[Input.touchCount - 1].position, out currentPos);
            currentPos -= PivotPosition;
        }
        return currentPos;
    }

    bool OnPress()
    {
        bool value = false;
        value = Input.touchCount > 0;
        return value;
    }

    bool OnRelease()
    {
        bool value = false;
        value = Input.GetMouseButtonUp(0);
        value = Input.touchCount <= 0;
        return value;
    }

    static float GetAngle(Vector2 v1, Vector2 v2)
    {
        float sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
        return Vector2.Angle(v1, v2) * sign;
    }

    void ScreenPointToLocal(Vector2 ScreenPoint, out Vector2 newPos)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, ScreenPoint, canvas.worldCamera, out newPos);
    }

    void UpdateBet()
    {
        GameManager.Instance.Bet(GetCurrentBet());
    }
}

/// <summary>
/// Event that carries which currency ran short; the constructor sets its name field to NAME.
/// </summary>
public class OnNotEnoughTorvaDorMoney : GameEvent
{
    public const string NAME = "OnNotEnoughTorvaDorMoney";

    public ShopCurrencyType CurrencyType;

    public OnNotEnoughTorvaDorMoney()
    {
        this.name = NAME;
    }
}
