/*
 * Moves an enemy back and forth between two waypoint objects found by name. Start places the enemy
 * or picks waypoints for the current stage, and it starts a repeating timer that re-rolls the
 * direction and speed and switches the boss animator between run and stop. Each frame Update
 * recomputes the unit directions toward both waypoints. It then steps toward one of them, scaled
 * by the random speed, the trap factor TrapMove_Speed and Stop_Speed. WayPoint_Trap_Script writes
 * TrapMove_Speed while the enemy is inside a slow trap.
 */
using UnityEngine;

public class Entire_Enemy_Move : MonoBehaviour
{
    [HideInInspector]
    public int Direction_Random;
    [HideInInspector]
    public float Random_Speed;
    [HideInInspector]
    public float Stop_Speed;
    [HideInInspector]
    public float TrapMove_Speed;

    public GameObject Path_Advance;
    public GameObject Path_Backward;

    private Vector3 RightMove_Vector3;
    private Vector3 LeftMove_Vector3;

    public float StageBoss_Speed;
    public float StageBoss_DriTime;

    public float Boss_MaxSpeed;

    public _Stage Enum_Stage;
    public _Unit Enum_Unit;

    public Animator Boss_Ani;

    void Start ()
    {
        // For the first 1.3 seconds Direction_Random keeps its default 0 and Random_Speed is 0, so
        // the enemy does not move until the first roll.
        InvokeRepeating("Direction_Time", 1.3f, StageBoss_DriTime);

        // Both factors multiply the step in Update, so each must start at 1 for the enemy to move
        // at full speed until a trap changes it.
        TrapMove_Speed = 1.0f;
        Stop_Speed = 1.0f;
        Serch_WayPoint();
    }

    void Update ()
    {
        Path_Advance_Cacul();
        Path_Backward_Cacul();

        // The step length is speed × 1 × 1 × deltaTime; with Random_Speed 2 inside a slow trap
        // (0.4), the enemy covers 0.8 units per second.
        if (Direction_Random == -1)
        {
            transform.position += RightMove_Vector3 * Random_Speed * TrapMove_Speed * Stop_Speed * Time.deltaTime;
        }
        else if (Direction_Random == 1)
        {
            transform.position += LeftMove_Vector3 * Random_Speed * TrapMove_Speed * Stop_Speed * Time.deltaTime;
        }
    }

    /// <summary>
    /// Stages that call Serch_Waypoint_Base keep the enemy where it stands and pick two random
    /// waypoints. The other stages move it onto a fixed waypoint n and take n+1 as forward and n−1
    /// as backward. Each named object must exist, since GameObject.Find returns null and reading
    /// .transform from it throws.
    /// </summary>
    public void Serch_WayPoint()
    {
        if (Enum_Stage == _Stage.Stage_1)
        {
            // The integer upper bound is exclusive, so this draws waypoint numbers 28 through 35.
            Serch_Waypoint_Base(28, 36);
        }
        else if (Enum_Stage == _Stage.Stage_2)
        {
            Serch_Waypoint_Base(18, 25);
        }
        else if (Enum_Stage == _Stage.Stage_3)
        {
            Serch_Waypoint_Base(21, 29);
        }
        else if (Enum_Stage == _Stage.Stage_4)
        {
            Serch_Waypoint_Base(21, 32);
        }
        else if (Enum_Stage == _Stage.Stage_5)
        {
            transform.position = GameObject.Find("Ene_ObjPath_25").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_26");
            Path_Backward = GameObject.Find("Ene_ObjPath_24");
        }
        else if (Enum_Stage == _Stage.Stage_6)
        {
            // This stage looks up the "Our_ObjPath_" series instead of "Ene_ObjPath_".
            transform.position = GameObject.Find("Our_ObjPath_35").transform.position;

            Path_Advance = GameObject.Find("Our_ObjPath_36");
            Path_Backward = GameObject.Find("Our_ObjPath_34");
        }
        else if (Enum_Stage == _Stage.Stage_7)
        {
            transform.position = GameObject.Find("Ene_ObjPath_38").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_39");
            Path_Backward = GameObject.Find("Ene_ObjPath_37");
        }
        else if (Enum_Stage == _Stage.Stage_8)
        {
            transform.position = GameObject.Find("Ene_ObjPath_29").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_30");
            Path_Backward = GameObject.Find("Ene_ObjPath_28");
        }
        else if (Enum_Stage == _Stage.Stage_9)
        {
            // Draws from 0 through 42, but on the first call 0 is excluded because the loop in
            // Serch_Waypoint_Base compares against the default numbers 0.
            Serch_Waypoint_Base(0, 43);
        }
        else if (Enum_Stage == _Stage.Stage_10)
        {
            transform.position = GameObject.Find("Ene_ObjPath_37").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_38");
            Path_Backward = GameObject.Find("Ene_ObjPath_36");
        }
        else if (Enum_Stage == _Stage.Stage_11)
        {
            transform.position = GameObject.Find("Ene_ObjPath_31").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_32");
            Path_Backward = GameObject.Find("Ene_ObjPath_30");
        }
        else if (Enum_Stage == _Stage.Stage_12)
        {
            Serch_Waypoint_Base(21, 29);
        }
        else if (Enum_Stage == _Stage.Stage_13)
        {
            transform.position = GameObject.Find("Ene_ObjPath_31").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_32");
            Path_Backward = GameObject.Find("Ene_ObjPath_30");
        }
        else if (Enum_Stage == _Stage.Stage_14)
        {
            transform.position = GameObject.Find("Ene_ObjPath_30").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_31");
            Path_Backward = GameObject.Find("Ene_ObjPath_29");
        }
        else if (Enum_Stage == _Stage.Stage_15)
        {
            Serch_Waypoint_Base(19, 29);
        }
        else if (Enum_Stage == _Stage.Stage_16)
        {
            transform.position = GameObject.Find("Ene_ObjPath_33").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_34");
            Path_Backward = GameObject.Find("Ene_ObjPath_32");
        }
        else if (Enum_Stage == _Stage.Stage_17)
        {
            transform.position = GameObject.Find("Ene_ObjPath_57").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_58");
            Path_Backward = GameObject.Find("Ene_ObjPath_56");
        }
        else if (Enum_Stage == _Stage.Stage_18)
        {
            transform.position = GameObject.Find("Ene_ObjPath_60").transform.position;

            Path_Advance = GameObject.Find("Ene_ObjPath_61");
            Path_Backward = GameObject.Find("Ene_ObjPath_59");
        }
    }

    void Direction_Time()
    {
        // The integer Random.Range excludes its maximum, so this yields -1, 0 or 1 with equal
        // chance.
        Direction_Random = Random.Range(-1, 2);

        // Units without an animator skip the animation switch but still take the new direction and
        // speed.
        if (Direction_Random == 0 && Boss_Ani != null)
        {
            Boss_Ani.SetBool("Boss_MoveRun", false);
            Boss_Ani.SetBool("Boss_MoveStop", true);
        }
        else if (Direction_Random != 0 && Boss_Ani != null)
        {
            Boss_Ani.SetBool("Boss_MoveStop", false);
            Boss_Ani.SetBool("Boss_MoveRun", true);
        }

        // The factor is drawn from 0.9 to Boss_MaxSpeed; for example, StageBoss_Speed 2 with
        // Boss_MaxSpeed 1.2 gives a speed between 1.8 and 2.4.
        Random_Speed = StageBoss_Speed * Random.Range(0.9f, Boss_MaxSpeed);
    }

    /// <summary>
    /// Picks a forward and a backward waypoint number in [Temp_a, Temp_b). The two numbers must
    /// differ from each other, and each must differ from the number of the waypoint it replaces.
    /// The range must hold enough numbers for the retry loop to end.
    /// </summary>
    void Serch_Waypoint_Base(int Temp_a, int Temp_b)
    {
        string Find_Name = "Ene_ObjPath_";

        int Find_First_Num = Random.Range(Temp_a, Temp_b);
        int Find_Second_Num = Random.Range(Temp_a, Temp_b);

        // Stays 0 when no waypoints are set yet, so on that first call number 0 is ruled out for
        // both picks.
        int Number_1 = 0;
        int Number_2 = 0;

        if (Path_Advance != null && Path_Backward != null)
        {
            // Skipping the "Ene_ObjPath_" prefix leaves the number, so the current waypoint
            // names must follow that form.
            Number_1 = int.Parse(Path_Advance.name.Substring(Find_Name.Length));
            Number_2 = int.Parse(Path_Backward.name.Substring(Find_Name.Length));
        }

        // Redraws both numbers together until all three conditions are met.
        while (Find_First_Num == Find_Second_Num ||
            Find_First_Num == Number_1 || Find_Second_Num == Number_2)
        {
            Find_First_Num = Random.Range(Temp_a, Temp_b);
            Find_Second_Num = Random.Range(Temp_a, Temp_b);
        }

        // The names are always built with the "Ene_ObjPath_" prefix, whatever series the stage
        // uses.
        Path_Advance = GameObject.Find(Find_Name + Find_First_Num.ToString());
        Path_Backward = GameObject.Find(Find_Name + Find_Second_Num.ToString());
    }

    /// <summary>
    /// A missing waypoint yields a zero vector, so moving that way leaves the enemy in place.
    /// </summary>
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
}
