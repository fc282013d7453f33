/*
 * Shuttles a platform between two waypoint objects and reverses its direction on a timer. It
 * carries any Player-tagged object inside its trigger by the platform's latest displacement. While
 * the platform touches the path objects named in Advance_Path2 or Backward_Path2, it registers
 * itself as the forward or backward link of the WayPoint_Serve_Script on the objects named in
 * Advance_Path or Backward_Path. It clears that link again on exit, so the waypoint chain routes
 * across the platform only while it is in place.
 */
using UnityEngine;

public class Entire_Etc_Move : MonoBehaviour
{
    public GameObject Path_Advance;
    public GameObject Path_Backward;
    private GameObject Tagged_Obj;

    private Vector3 RightMove_Vector3;
    private Vector3 LeftMove_Vector3;
    private Vector3 Last_Position;

    public float StageBoss_Speed;
    public float StageBoss_DriTime;

    public int Direction_Random;

    public string Advance_Path;     // 앞으로 이동할 길의 이름
    public string Advance_Path2;        // 앞으로 이동할 곳 (다리 혹은 길(플레이어))의 이름

    public GameObject Advance_Obj;

    public string Backward_Path;        // 뒤로 이동할 길의 이름
    public string Backward_Path2;   // 뒤로 이동할 곳 (다리 혹은 길(플레이어))의 이름

    public GameObject Backward_Obj;

    public _Stage Enum_Stage;
    public _Unit Enum_Unit;

    void Start ()
    {
        // Until the first tick at 1.3 seconds the direction is 0, which matches no branch in
        // Update, so the platform waits.
        InvokeRepeating("Direction_Time", 1.3f, StageBoss_DriTime);
	}

    void Update ()
    {
        Path_Advance_Cacul();
        Path_Backward_Cacul();
        // Recorded before the Translate, so position minus Last_Position holds the step just
        // taken, and OnTriggerStay adds that step to the player.
        Last_Position = transform.position;

        if (Direction_Random == -1)
        {
            transform.Translate(RightMove_Vector3 * StageBoss_Speed * Time.deltaTime); // 전진 시간
        }
        else if (Direction_Random == 1)
        {
            transform.Translate(LeftMove_Vector3 * StageBoss_Speed * Time.deltaTime); // 후진 시간
        }
    }

    void Direction_Time()
    {
        // Starting from the default 0, the first tick picks 1 (backward); after that the value
        // alternates between 1 and -1, so the platform never stops.
        if (Direction_Random == -1 || Direction_Random == 0)
        {
            Direction_Random = 1;
        }
        else if (Direction_Random == 1 || Direction_Random == 0)
        {
            Direction_Random = -1;
        }
    }

    public void Path_Advance_Cacul()
    {
        if (Path_Advance != null)
        {
            RightMove_Vector3 = (Path_Advance.transform.position - transform.position).normalized;
        }
        else if (Path_Advance == null)
        {
            RightMove_Vector3 = Vector3.zero;
        }
    }

    public void Path_Backward_Cacul()
    {
        if (Path_Backward != null)
        {
            LeftMove_Vector3 = (Path_Backward.transform.position - transform.position).normalized;
        }
        else if (Path_Backward == null)
        {
            LeftMove_Vector3 = Vector3.zero;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Tagged_Obj = other.gameObject;
            // Carries the player by the bridge's last step, so it can still walk off on its own.
            Tagged_Obj.transform.position += this.gameObject.transform.position - Last_Position;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // 전방 WayPoint_2 계산하기
        if (other.gameObject.name == Advance_Path2)
        {
            // The null check registers the link only once per contact, and the object named by
            // Advance_Path must exist with a WayPoint_Serve_Script on it.
            if (Advance_Obj == null)
            {
                Advance_Obj = GameObject.Find(Advance_Path);
                Advance_Obj.GetComponent<WayPoint_Serve_Script>().Path_Advance = this.gameObject;
            }
        }

        // 후방 WayPoint_2 계산하기
        if (other.gameObject.name == Backward_Path2)
        {
            if (Backward_Obj == null)
            {
                Backward_Obj = GameObject.Find(Backward_Path);
                Backward_Obj.GetComponent<WayPoint_Serve_Script>().Path_Backward = this.gameObject;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        // 전방 WayPoint_2 계산하기
        if (other.gameObject.name == Advance_Path2)
        {
            // Clears only a link this platform set, then forgets the object so the next contact
            // can register again.
            if (Advance_Obj != null)
            {
                Advance_Obj.GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                Advance_Obj = null;
            }
        }

        // 후방 WayPoint_2 계산하기
        if (other.gameObject.name == Backward_Path2)
        {
            if (Backward_Obj != null)
            {
                Backward_Obj.GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                Backward_Obj = null;
            }
        }
    }
}
