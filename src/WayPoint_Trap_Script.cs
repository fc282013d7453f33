/*
 * Runs one of several trap behaviours, chosen by Enum_Trap. A slow trap cuts player or enemy-line
 * movement to 0.4 while they overlap it, restores 1 on exit, and spawns its effect prefab on entry
 * and exit. A thorn trap deals 5 damage to objects tagged Player_Tag on entry. A bridge trap loses
 * one health point each time a Player_Tag object leaves it, and at zero it unlinks its stage's
 * waypoint tiles and destroys itself. A smog trap subscribes to the MapBox event in Start, and
 * Update fires it to spawn projectiles on a timer.
 */
using UnityEngine;

public class WayPoint_Trap_Script : MonoBehaviour
{
    public _Trap Enum_Trap;

    public string Trap_Name;    // 다리를 지우기 위한 미션 오브젝트의 각 이름을 설정
    public GameObject Trap_Prefab;

    public GameObject[] Map_Create_Prefab;
    private GameObject Instantiate_Map_Prefab;
    private float Prefab_Rate_Time;

    private Enemy_Hpbar_Script Enemy_Hpbar_Script;
    private WayPoint_Top_Script WayPoint_Top_Script;

    void Start ()
    {
        // Read from this same object; only the Bridge branch uses it, so other trap types may lack
        // this component.
        Enemy_Hpbar_Script = gameObject.GetComponent<Enemy_Hpbar_Script>();
        // An object named "Path_Obj_Group" with a WayPoint_Top_Script must exist when any trap
        // starts.
        WayPoint_Top_Script = GameObject.Find("Path_Obj_Group").GetComponent<WayPoint_Top_Script>();

        if (Enum_Trap == _Trap.Smog)    MapBox += new MapEvent(Smog_Mtheod_Void);
    }

    void Update ()
    {
        // MapBox has subscribers only for smog traps, so other trap types do nothing here.
        if (MapBox != null)   MapBox();
    }

    void OnTriggerEnter(Collider other)
    {
        if (Enum_Trap == _Trap.Slow)
        {
            if (other.gameObject.tag == "Player")
            {
                if (Trap_Prefab != null)
                {
                    Instantiate(Trap_Prefab, transform.position, transform.rotation);
                }
            }
            else if (other.gameObject.tag == "Enemy_Line")
            {
                if (Trap_Prefab != null)
                {
                    Instantiate(Trap_Prefab, transform.position, transform.rotation);
                }
            }
        }

        if (Enum_Trap == _Trap.Thorn)
        {
            if(other.gameObject.tag == "Player_Tag")
            {
                other.gameObject.GetComponent<Player_Hpbar_Script>().Health_CurrentVal -= 5;
                other.gameObject.GetComponent<Player_Hpbar_Script>().Damage_Text_Value = "5";
                other.gameObject.GetComponent<Player_Hpbar_Script>().Effect_Text_Create("Damage");
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (Enum_Trap == _Trap.Slow)
        {
            if (other.gameObject.tag == "Player")
            {
                // Rewritten on every physics step while overlapping, so it overrides the 1 that
                // Entire_Enemy_Move sets in Start. A speed of 2 becomes 0.8.
                other.gameObject.GetComponent<Entire_Player_Move>().TrapMove_Speed = 0.4f;
            }
            else if(other.gameObject.tag == "Enemy_Line")
            {
                other.gameObject.GetComponent<Entire_Enemy_Move>().TrapMove_Speed = 0.4f;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (Enum_Trap == _Trap.Slow)
        {
            if (other.gameObject.tag == "Player")
            {
                // With two overlapping slow traps, leaving one sets 1 here, but the other trap's
                // stay callback puts 0.4 back on its next step.
                other.gameObject.GetComponent<Entire_Player_Move>().TrapMove_Speed = 1f;

                if (Trap_Prefab != null)
                {
                    Instantiate(Trap_Prefab, transform.position, Quaternion.identity);
                }
            }
            else if (other.gameObject.tag == "Enemy_Line")
            {
                other.gameObject.GetComponent<Entire_Enemy_Move>().TrapMove_Speed = 1f;

                if (Trap_Prefab != null)
                {
                    Instantiate(Trap_Prefab, transform.position, Quaternion.identity);
                }
            }
        }
        else if (Enum_Trap == _Trap.Bridge)
        {
            if (other.gameObject.tag == "Player_Tag")
            {
                // 방어 레인에 닿으면 Enemy 들이 가지고 있는 HP 값에서 -1
                Enemy_Hpbar_Script.Health_CurrentVal--;

                //  방어레인의 HP 게이지가 0이 되면 방어레인 자신을 제거하고 길이 이동할 수 있게 끔 갯수를 유지해준다.
                if (Enemy_Hpbar_Script.Health_CurrentVal <= 0)
                {
                    // Each stage name cuts the middle tile out of the chain in both directions.
                    // For Stage_10 that clears the forward links of tiles 11 and 12 and the
                    // backward links of tiles 12 and 13. Move_Tile_Num must hold those indices.
                    if (Trap_Name == "Stage_10")
                    {
                        WayPoint_Top_Script.Move_Tile_Num[11].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[12].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[12].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                        WayPoint_Top_Script.Move_Tile_Num[13].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                    }
                    else if (Trap_Name == "Stage_11_1")
                    {
                        WayPoint_Top_Script.Move_Tile_Num[6].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[7].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[7].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                        WayPoint_Top_Script.Move_Tile_Num[8].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                    }
                    else if (Trap_Name == "Stage_11_2")
                    {
                        WayPoint_Top_Script.Move_Tile_Num[10].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[11].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[11].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                        WayPoint_Top_Script.Move_Tile_Num[12].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                    }
                    else if (Trap_Name == "Stage_12")
                    {
                        WayPoint_Top_Script.Move_Tile_Num[14].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[15].GetComponent<WayPoint_Serve_Script>().Path_Advance = null;
                        WayPoint_Top_Script.Move_Tile_Num[15].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                        WayPoint_Top_Script.Move_Tile_Num[16].GetComponent<WayPoint_Serve_Script>().Path_Backward = null;
                    }
  
                    // The effect is spawned before the Destroy call; Destroy takes effect at the
                    // end of the frame.
                    if (Trap_Prefab != null) Instantiate(Trap_Prefab, transform.position, transform.rotation); // 폭발 및 제거 이펙트
                    Destroy(gameObject);
                }
            }
        }
    }

    public delegate void MapEvent();

    public event MapEvent MapBox;

    void Smog_Mtheod_Void()
    {
        // Prefab_Rate_Time starts at 0, so the first spawn happens as soon as time since level
        // load passes 0, then every 5 seconds after that.
        if (Prefab_Rate_Time < Time.timeSinceLevelLoad)
        {
            Prefab_Rate_Time = Time.timeSinceLevelLoad + 5f;

            // Spawns 8 units to the left of the trap at a random height between -3.6 and 3.7.
            Vector3 Create_Position = new Vector3(-8f, Random.Range(-3.6f, 3.7f), -0.5f);
            // Returns 0, 1 or 2, so Map_Create_Prefab needs at least three entries.
            int Rand = Random.Range(0, 3);

            // Each spawned prefab is turned 90° about Z and must carry a Boss_SkillPrefab_Script,
            // whose speed is set to a random value from 0.3 to 0.6.
            Instantiate_Map_Prefab = Instantiate(Map_Create_Prefab[Rand], transform.position + Create_Position, Quaternion.Euler(0f, 0f, 90f)) as GameObject;
            Instantiate_Map_Prefab.GetComponent<Boss_SkillPrefab_Script>().Skill_Speed = Random.Range(0.3f, 0.6f);
        }
    }
}
