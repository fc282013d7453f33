/*
 * Turns this object about the Z axis each frame so it faces Target_Pos, easing toward that angle
 * instead of snapping to it. Start adds the trace routine to the Look_Apply event only when the
 * look mode is Trace, and Update fires the event, so other modes leave the rotation alone. Heroes
 * measure the angle from world up and turn quickly, while bosses and monsters measure it from
 * world down and turn slowly.
 */
using UnityEngine;

public class Entire_AutoLook : MonoBehaviour
{
    public _Look Enum_Look;
    public _Unit Enum_Unit;
    public Transform Target_Pos;

    private Vector3 Target_Direction;

    void Start ()
    {
        Look_Apply = null;

        if (Enum_Look == _Look.Trace) Look_Apply += Trace_Method;
    }
	
	void Update ()
    {
        if (Look_Apply != null) Look_Apply();
    }

    public delegate void LookEvent();
    public event LookEvent Look_Apply;

    void Trace_Method()
    {
        if (Enum_Unit == _Unit.Hero)
        {
            Target_Direction = (Target_Pos.position - transform.position).normalized;

            float angle = Vector3.Angle(Vector3.up, Target_Direction);

            // Vector3.Angle gives an unsigned 0–180, so a target on the right is mirrored to 360 −
            // angle; for example, a target straight to the right gives 90, which becomes 270.
            if (Target_Pos.position.x > transform.position.x)
            {
                angle = 360 - angle;
            }

            Quaternion q = Quaternion.identity;
            q.eulerAngles = new Vector3(0, 0, angle);

            // Time.deltaTime * 7 is the fraction of the remaining gap closed this frame, so the
            // turn slows as it nears the target angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 7f);
        }
        else if (Enum_Unit == _Unit.Boss || Enum_Unit == _Unit.Monster)
        {
            Target_Direction = (Target_Pos.position - transform.position).normalized;

            float angle = Vector3.Angle(Vector3.down, Target_Direction);

            if (Target_Pos.position.x < transform.position.x)
            {
                angle = 360 - angle;
            }

            Quaternion q = Quaternion.identity;
            q.eulerAngles = new Vector3(0, 0, angle);

            transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * 2f);
        }
    }
}
