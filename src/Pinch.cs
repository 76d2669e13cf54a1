/*
 * Turns a two-finger pinch into zoom_value between -1 and 1. Positive values mean the fingers have
 * spread apart since a touch began, and the value returns to 0 when a finger lifts.
 */
using UnityEngine;
using UnityEngine.Events;

public class Pinch : MonoBehaviour
{

    public GameObject pinch_target;
    float backdist;
    float newdist;
    public float zoom_value;
    float zoom_speed = 500f; //ズームのスピード

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount >= 2)
        {
            Touch t0 = Input.GetTouch(0);
            Touch t1 = Input.GetTouch(1);

            if (t0.phase == TouchPhase.Began || t1.phase == TouchPhase.Began)
            {
                // The baseline distance is taken only when a touch begins, so zoom_value measures
                // change since the pinch started, not since the last frame.
                backdist = Vector2.Distance(t0.position, t1.position);

            }
            else if (t0.phase == TouchPhase.Moved && t1.phase == TouchPhase.Moved)
            {
                newdist = Vector2.Distance(t0.position, t1.position);
                // For example, a baseline of 300 px and a current distance of 550 px give 250 /
                // 500 = 0.5.
                zoom_value = -((backdist - newdist) / zoom_speed);

                if (zoom_value >= 1)
                {
                    zoom_value = 1;
                }
                else if (zoom_value <= -1)
                {
                    zoom_value = -1;
                }
            }
            else if (t0.phase == TouchPhase.Ended || t1.phase == TouchPhase.Ended)
            {
                // Frames where a finger is stationary fall through every branch and keep the last
                // value.
                zoom_value = 0;
            }

        }
    }
}
