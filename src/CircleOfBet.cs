/*
 * Turns a touch-dragged wheel and reports the bet under it. A drag rotates the transform only when
 * the touch starts inside a ring around the pivot; each rotation maps the wheel's z angle to a
 * sector and sends that sector's bet to the game manager. On release the spin carries on by
 * inertia, slows each frame and then snaps onto the nearest sector boundary.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleOfBet : MonoBehaviour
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

    void Start()
    {
        // Degrees per sector; with BetCount 10 each bet covers 36 degrees, and Update divides by
        // this, so Start must run first.
        CircleDegreePorsion = 360f / BetCount;
        localTransformation = transform;
    }

    void Update()
    {
        if (OnPress())
        {
            if (!MouseIsDown)
            {
                OldPos = GetPos();
                float sqrmag = OldPos.sqrMagnitude;
                // Comparing squared distances avoids a square root; by default only touches that
                // start between 130 and 210 units from the pivot grab the wheel.
                if (sqrmag > MinTouchCircleSize * MinTouchCircleSize && sqrmag < MaxTouchCircleSize * MaxTouchCircleSize)
                {
                    MouseIsDown = true;
                    InertiaEnable = false;
                }
            }
        }
        else if (MouseIsDown)
        {
            if (OnRelease())
            {
                MouseIsDown = false;
                InertiaEnable = true;
            }
        }

        if (MouseIsDown)
        {
            Vector2 CurrentPos = GetPos();

            if (CurrentPos != OldPos)
            {
                // The signed angle between the old and new touch vectors keeps the wheel turning
                // under the finger.
                CurrentAngle = GetAngle(OldPos, CurrentPos);
                localTransformation.Rotate(0f, 0f, CurrentAngle);

                UpdateBet();

                OldPos = CurrentPos;

                // A negative angle means clockwise; inertia uses this flag to give the minimum
                // speed the right sign.
                if (CurrentAngle < 0f)
                    IsClockWise = true;
                else
                    IsClockWise = false;
            }
        }
        else if (InertiaEnable)
        {
            if (Mathf.Abs(CurrentAngle) > MinAngularSpeed)
            {
                float time = Time.deltaTime;
                // Example at 60 fps with resistance 0.95: a speed of 10 becomes 10 × (1 − 0.0167)
                // × 0.95 ≈ 9.34 on the next frame.
                CurrentAngle *= (1f - time) * AngleResistance;
            }
            else
            {
                // Once the decay reaches the floor, the wheel keeps turning at the minimum speed
                // in its last direction so it can still reach a boundary.
                CurrentAngle = MinAngularSpeed;
                if (IsClockWise)
                {
                    CurrentAngle = -CurrentAngle;
                }
            }

            // Set position
            float currentRotation = localTransformation.eulerAngles.z % CircleDegreePorsion;

            // currentRotation is the offset past the last sector boundary, from 0 up to the sector
            // size, because eulerAngles.z lies in 0 to 360.
            if (Mathf.Abs(CurrentAngle) < 3f)
            {

                // Close to the sector's start the wheel turns back toward it, and close to its end
                // it turns forward to the next one.
                if (currentRotation < MinAngleToFixPosition)
                {
                    CurrentAngle = -MinAngularSpeed;
                }
                else if (currentRotation + MinAngleToFixPosition > CircleDegreePorsion)
                {
                    CurrentAngle = MinAngularSpeed;
                }

                // Within 2 degrees the wheel rotates exactly onto the boundary and inertia stops;
                // example with 36-degree sectors: an offset of 1.5 gives an angle of −1.5 and
                // lands on 0.
                if (currentRotation <= 2f)
                {
                    CurrentAngle = -currentRotation;
                    InertiaEnable = false;
                }
                else if (currentRotation + 2f >= CircleDegreePorsion)
                {
                    CurrentAngle = CircleDegreePorsion - currentRotation;
                    InertiaEnable = false;
                }
            }

            localTransformation.Rotate(0f, 0f, CurrentAngle);
            UpdateBet();
        }
    }

    /// <summary>
    /// Gives the latest touch in the canvas's local space, minus the pivot's local position, or
    /// zero when there is no touch.
    /// </summary>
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

    /// <summary>
    /// The result depends only on the touch count: it is true once no touches remain.
    /// </summary>
    bool OnRelease()
    {
        bool value = false;
        value = Input.GetMouseButtonUp(0);
        value = Input.touchCount <= 0;
        return value;
    }

    static float GetAngle(Vector2 v1, Vector2 v2)
    {
        // The z part of the 2D cross product gives the sign: positive when v2 lies
        // counterclockwise of v1.
        float sign = Mathf.Sign(v1.x * v2.y - v1.y * v2.x);
        return Vector2.Angle(v1, v2) * sign;
    }

    void ScreenPointToLocal(Vector2 ScreenPoint, out Vector2 newPos)
    {
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, ScreenPoint, canvas.worldCamera, out newPos);
    }

    void UpdateBet()
    {
        // The +2 offset matches the 2-degree snap tolerance, so a wheel just short of a boundary
        // counts as the next sector; example: 34.5 degrees with 36-degree sectors gives 36.5/36 =
        // 1, so index 1.
        int index = (int)Mathf.Abs((transform.eulerAngles.z + 2f) / CircleDegreePorsion) % BetCount;
        float currentBet = 0f;

        // A sector with no entry in Bets sends a bet of 0.
        if (index < Bets.Length)
        {
            currentBet = Bets[index];
        }

        GameManager.Instance.Bet(currentBet);
    }
}
