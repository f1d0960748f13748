using UnityEngine;

/// <summary>
/// Pitches the shark up or down while the up or down button is held, so that swimming forward
/// climbs or dives, and levels it out when neither is held. Keeps the shark at or below
/// surfaceLimit and sets isOnSurface there. During a jump (Jump or JumpUp) the surface hold is
/// lifted so the Controller's jump can rise above it.
/// </summary>
public class RotatePlayerUpDown : MonoBehaviour
{
    public bool isUpBtn;
    public bool isDownBtn;
    public bool isOnSurface;
    public float surfaceLimit = 34f;
    public bool Jump;
    public bool JumpUp;
    // Degrees per second, and the steepest climb or dive.
    public float RotateSpeed = 40f;
    public float MaxAngle = 60f;
    // Within this distance below the limit the shark counts as on the surface.
    public float SurfaceMargin = 0.5f;

    void FixedUpdate()
    {
        // A dead shark is left to its death roll.
        if (GetComponent<Controller>().IsDeath)
        {
            return;
        }

        // Positive x turns the nose down; read as -180..180.
        float angle = transform.localEulerAngles.x;
        if (angle > 180)
        {
            angle -= 360;
        }

        if (isUpBtn)
        {
            angle -= RotateSpeed * Time.deltaTime;
        }
        else if (isDownBtn)
        {
            angle += RotateSpeed * Time.deltaTime;
        }
        else
        {
            angle = Mathf.MoveTowards(angle, 0, RotateSpeed * Time.deltaTime);
        }
        angle = Mathf.Clamp(angle, -MaxAngle, MaxAngle);
        transform.localEulerAngles = new Vector3(angle, transform.localEulerAngles.y, transform.localEulerAngles.z);

        if (Jump || JumpUp)
        {
            return;
        }

        if (transform.position.y >= surfaceLimit - SurfaceMargin)
        {
            if (transform.position.y > surfaceLimit)
            {
                transform.position = new Vector3(transform.position.x, surfaceLimit, transform.position.z);
            }
            isOnSurface = true;
        }
        else
        {
            isOnSurface = false;
        }
    }
}
