/*
 * Invokes On_Event once, the first frame this object's local position is within 0.005 of
 * trigger_pos on every axis.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityPositionTrigger : MonoBehaviour
{
    public Vector3 trigger_pos;

    [SerializeField] UnityEvent On_Event;

    bool position_ok;
    bool x_ok;
    bool y_ok;
    bool z_ok;

    void Update()
    {
        // position_ok is never reset, so the event fires at most once.
        if (!position_ok)
        {
            CheckPosition();
        }
    }
    void CheckPosition()
    {
        // The bounds are inclusive: with trigger_pos.x = 1, an x of 1.004 passes and 1.006 fails.
        float x = transform.localPosition.x;
        float y = transform.localPosition.y;
        float z = transform.localPosition.z;

        //--------------------------------------
        // 位置判定
        //--------------------------------------
        x_ok = x <= trigger_pos.x + 0.005f && x >= trigger_pos.x - 0.005f;
        y_ok = y <= trigger_pos.y + 0.005f && y >= trigger_pos.y - 0.005f;
        z_ok = z <= trigger_pos.z + 0.005f && z >= trigger_pos.z - 0.005f;

        //--------------------------------------
        // 位置に合っていたらOK
        //--------------------------------------
        if (x_ok && y_ok && z_ok)
        {
            position_ok = true;
            On_Event.Invoke();
        }
    }
}
